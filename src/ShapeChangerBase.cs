/*
 * Base component that records the latest value and sets a dirty flag once a value exceeds
 * actConditionValue; the flag stays set until ResetCondition. Subclasses react to each update by
 * overriding ChangeShape.
 */
using UnityEngine;

public class ShapeChangerBase : MonoBehaviour {

	public float nowValue = 0;
	public float maxValue = 1.0f;
	public float actConditionValue = 0.5f;

	bool dirty = false;

	public void ResetCondition(){
		dirty = false;
	}

	public virtual void UpdateValue (float nowVal){
		nowValue = nowVal;
		if(dirty == false && nowVal > actConditionValue){
			dirty = true;
		}
		ChangeShape ();
	}

	public virtual void ChangeShape(){
		
	}

}
