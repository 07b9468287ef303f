/*
 * Ticks a clock hand once a second: each tick tweens it a further speed degrees clockwise, and
 * disabling stops the ticks.
 */
using UnityEngine;

public class ClockUI : MonoBehaviour
{
	public GameObject clockHand;
	public float speed = 45f;
	public LeanTweenType tweenType = LeanTweenType.easeOutBack;
	private float _to;
	private System.Collections.Hashtable _optional;
	public void OnEnable()
	{
		_to = 0f;
		_optional = new System.Collections.Hashtable();
		_optional.Add("ease", tweenType);
		_optional.Add("useEstimatedTime", true);
		InvokeRepeating("UpdateHand", 0f, 1f);
	}
	public void OnDisable()
	{
		CancelInvoke("UpdateHand");
	}
	public void UpdateHand()
	{
		// With speed 45 the target goes -45, -90 … -315, then -360 % 360 gives 0, so the angle
		// stays within one turn.
		_to -= speed;
		_to %= 360f;
		LeanTween.cancel(clockHand);
		LeanTween.rotateZ(clockHand, _to, 1f, _optional);
	}
}
