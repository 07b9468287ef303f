/*
 * Option popup whose tab UI is hidden once opening ends and shown or hidden by each StatOnOff
 * toggle.
 */
using UnityEngine;

public class BattleOptionPopup : PopupBase
{
	private bool activateStat;

	public mfTabUI tab;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd()
	{
		tab.OnOpenEnd();
		// activateStat is not reset here, so the next toggle flips whatever state it last held.
		tab.gameObject.SetActive(value: false);
	}

	public void StatOnOff()
	{
		activateStat = !activateStat;
		ShowStat();
	}

	private void ShowStat()
	{
		tab.gameObject.SetActive(activateStat);
	}
}
