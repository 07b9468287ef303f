/*
 * Base for result panels: UpdateUI does nothing by default, and EndResult calls endResult when one
 * is set.
 */
using UnityEngine;
using System;

public class GameResultBaseUI : MonoBehaviour
{
	public Action endResult;

	public virtual void UpdateUI(GameResultPopupData data, MafiaPacket.BattleType type)
	{
	}

	public virtual void EndResult()
	{
		if (endResult != null)
		{
			endResult();
		}
	}
}
