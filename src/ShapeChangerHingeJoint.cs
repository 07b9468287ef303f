/*
 * Subclass of ShapeChangerBase that adds only an empty ChangeShape method.
 */
using UnityEngine;

public class ShapeChangerHingeJoint : ShapeChangerBase {

	public virtual void ChangeShape(){
		
	}
}
