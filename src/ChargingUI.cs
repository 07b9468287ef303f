/*
 * Shows a charge gauge that fills in fixed steps over a given duration and shakes harder as it
 * fills. Activating the object starts the shake coroutine through OnEnable, and StartCharging then
 * schedules the repeating fill steps. EndCharging, or any disable, stops both and restores the
 * position. ShowUI shows the gauge only while a charge is running.
 */
using UnityEngine;
using System.Collections;

public class ChargingUI : MonoBehaviour {
	public UISlider chargingGauage;
	public int chargingStep = 10;
	public float blinkTime = 0.5f;
	public float movementX = 2;
	public float movementY = 2;
	public GameObject maxEffect;
	public float ratio = 5;
	public float startRatio = 0.5f;
	float _repeatingTime = 1;
	bool _charging = false;
	Vector3 initLocalPosition = Vector3.zero;

	public void OnEnable()
	{
		maxEffect.SetActive (false);
		StartCoroutine ("_Coroutine_ShakeGauge");
	}

	public void OnDisable()
	{
		transform.localPosition = initLocalPosition;
		StopCoroutine ("_Coroutine_ShakeGauge");

		CancelInvoke ("RepeatingUpdateChargingGauage");
	}

	public void StartCharging (float duration)
	{
		_charging = true;
		gameObject.SetActive (true);
		chargingGauage.value = 0;
		// For example, a 2 second charge with 10 steps ticks every 0.2 seconds, with the first
		// tick at once, and adds 0.1 each time.
		_repeatingTime = duration / chargingStep;
		InvokeRepeating ("RepeatingUpdateChargingGauage", 0, _repeatingTime);
	}
	
	public void EndCharging ()
	{
		_charging = false;
		gameObject.SetActive (false);
		CancelInvoke ("RepeatingUpdateChargingGauage");

	}
	
	void RepeatingUpdateChargingGauage ()
	{
		chargingGauage.value += 1f / chargingStep;
		if (chargingGauage.value == 1) {
			CancelInvoke ("RepeatingUpdateChargingGauage");
			maxEffect.SetActive (true);
		}
	}



	IEnumerator _Coroutine_ShakeGauge ()
	{
		initLocalPosition = transform.localPosition;
		float speed = 360;
		float accSineX = 0;
		float accSineY = 0;
		float positionX = 0;
		float positionY = 0;
		float chargingValue = 0;
		
		while (true) {
			if (startRatio <= chargingGauage.value) {
				// Past startRatio, both the amplitude and the phase speed grow with value times
				// ratio. At value 0.5 and ratio 5, X swings up to 2.5 times movementX and its
				// phase advances 900 degrees per second; Y moves at three times that frequency.
				chargingValue = (chargingGauage.value * ratio);

				accSineX += speed * Time.deltaTime * chargingValue;
				positionX = movementX * Mathf.Sin (Mathf.Deg2Rad * accSineX) * chargingValue;

				accSineY += speed * Time.deltaTime * chargingValue;
				positionY = movementY * Mathf.Sin (Mathf.Deg2Rad * accSineY * 3) * chargingValue;

				transform.localPosition = initLocalPosition + new Vector3 (positionX, positionY, 0);
			}
			yield return null;
		}
	}


	public void ShowUI (bool show)
	{
		if (_charging) {
			gameObject.SetActive (show);
		} else {
			gameObject.SetActive (false);
		}
	}
}
