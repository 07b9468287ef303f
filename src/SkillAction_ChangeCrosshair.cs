/*
 * Swaps the crosshair for the prefab and ends the state immediately. With selectedTarget on, the
 * swap happens only if a packet target is a unit controlled on this client; with it off, it always
 * happens. A null prefab changes nothing.
 */
using UnityEngine;

using MafiaPacket;

using CodeStage.AntiCheat.ObscuredTypes;

public class SkillAction_ChangeCrosshair : SkillActionBase
{
	public bool selectedTarget = true;
	
	public GameObject prefab;
	
	public override void OnStartState()
	{
		_SetPaketData();
		
		_PlayEffect();
		
		EndState(null);
	}
	
	void _PlayEffect()
	{
		bool check = false;
	
		if( selectedTarget )
		{
			for(int i = 0; i < packetData.targets.Count; i++)
			{
				Unit target = packetData.targets[i].battleObject as Unit;
			
				if( target!= null && target.player.playerInfo.playerData.controlledTarget == true )
				{			
					check = true;
					break;
				}
			}
		}
		else
		{
			check = true;
		}
		
		if(check) _CreateEffect();
	}
	
	void _CreateEffect()
	{
		if ( prefab != null )
		{						
			Singleton.Singleton<GameManager>.Instance.inGameUI.crosshairUI.ChangeCrosshair(prefab);
		}		
	}
}
