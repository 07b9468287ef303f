/*
 * Spawns a UI prefab under the bullet gauge on the local player's screen, then ends the state
 * immediately. With selectedTarget on, the prefab appears only if one of the packet's targets is a
 * unit controlled by this client; with it off, it always appears.
 */
using UnityEngine;

public class SkillAction_BulletUIEffect : SkillActionBase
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
			// The loop stops at the first controlled target, so the effect is created at most
			// once.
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
			GameObject e = Object.Instantiate(prefab) as GameObject;
            
			// The instance is moved to the NGUI layer along with all its children so the UI camera
			// renders it with the gauge.
			PluginUtil.SetLayerRecursive(e, LayerMask.NameToLayer("NGUI"));
			
			e.transform.parent = Singleton.Singleton<GameManager>.Instance.inGameUI.fireUI.bulletManager.GetGaugeTransform;
		}		
	}
}
