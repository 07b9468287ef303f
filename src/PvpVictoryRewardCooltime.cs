/*
 * Each time it is enabled, shows a countdown to the server's daily reset and switches to the
 * "done" object when the countdown ends.
 */
using UnityEngine;

public class PvpVictoryRewardCooltime : MonoBehaviour
{
	public Cooltimer cooltimer;
	public GameObject objectCooltimeDone;

	private void OnEnable()
	{
		_UpdateCooltime();
	}

	private void _UpdateCooltime()
	{
		objectCooltimeDone.SetActive(false);
		cooltimer.gameObject.SetActive(true);
		cooltimer.StartCoolTime(Util.GetServerContentsResetTime(1d), _CooltimeDone);
	}

	private void _CooltimeDone()
	{
		cooltimer.gameObject.SetActive(false);
		objectCooltimeDone.SetActive(true);
	}
}
