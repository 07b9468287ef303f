/*
 * Turns on an effect object, pointing every BattleObjectEffect component on it at the skill owner.
 * It ends the state after exitTime seconds, or on the next timer tick when useExitTime is off, and
 * then turns the effects off. Update advances the timer by frame time, so the wait follows game
 * time.
 */
using UnityEngine;

public class SkillAction_Effect : SkillActionBase
{
	public BattleObjectEffect effectPrefab;
	private BattleObjectEffect[] effects;
	
	public bool useExitTime = false;
	public float exitTime = 0.0f;
	
	MAFIA.mfTimer timer = new MAFIA.mfTimer();
	
	public override void OnStartState()
	{
		_SetPaketData();
		
		if(effectPrefab != null)
		{				
			// The components are read from the referenced object itself, not from a spawned copy.
			effects = effectPrefab.gameObject.GetComponents<BattleObjectEffect>();
			
			for(int i = 0; i < effects.Length; i++)
			{
				effects[i].actor = OwnerBehaviour.OwnerObj;
			}
			
			effectPrefab.gameObject.SetActive(true);
		}
		
		if( useExitTime == false )
		{
			// This overwrites the field, so the zero delay also holds for later runs.
			exitTime = 0.0f;
		}
		
		
		timer.Init(exitTime);
		timer.SetCallBack(_OnEndState);
		timer.StartTimer();
	}
	
	
	void Update()
	{
		if( timer != null )
		{
			timer.Update(Time.deltaTime);
		}
	}
	
	void _OnEndState()
	{		
		if( timer != null )
		{
			timer.StopTimer();
		}
		
		// The effects are turned off only after EndState has run.
		EndState(null);
		
		if( effects != null )
		{
			for(int i = 0; i < effects.Length; i++)
			{
				if(effects[i] != null && effects[i].gameObject != null)
				{
					effects[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
