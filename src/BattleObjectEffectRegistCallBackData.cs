/*
 * Pairs a battle event type with the callback run for it.
 */
using System;

public class BattleObjectEffectRegistCallBackData
{
	public BATTLE_EVENT_TYPE	eventType;
	public Action< object > callBack;
}
