using System.Collections;
using UnityEngine;

public class WaitForOpponentPopup : PopupBase
{
	public GameObject messagePivot;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		// Open data must be a boxed float, the slide-in delay in seconds.
		Hashtable hashtable = new Hashtable();
		hashtable.Add("delay", (float)data);
		hashtable.Add("ease", LeanTweenType.easeOutBack);
		// LeanTween's estimated time lets the slide run even when the time scale is 0.
		hashtable.Add("useEstimatedTime", true);
		// Any running slide is cancelled so that two tweens do not fight over the pivot.
		LeanTween.cancel(messagePivot);
		LeanTween.moveLocalY(messagePivot, 100f, 0.5f, hashtable);
		base.OnOpenEnter(data, callback);
	}

	public override void Close()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("ease", LeanTweenType.easeInQuart);
		hashtable.Add("useEstimatedTime", true);
		LeanTween.cancel(messagePivot);
		LeanTween.moveLocalY(messagePivot, 0f, 0.3f, hashtable);
		// The delay matches the 0.3 s slide-out, so the popup closes once the slide finishes.
		// A hidden popup cannot run the wait and has no slide to show, so it closes at once.
		if (gameObject.activeInHierarchy)
			StartCoroutine(_CloseEndRealtime(0.3f));
		else
			_CloseEnd();
	}

	private IEnumerator _CloseEndRealtime(float seconds)
	{
		yield return new WaitForSecondsRealtime(seconds);
		_CloseEnd();
	}

	private void _CloseEnd()
	{
		base.Close();
	}
}
