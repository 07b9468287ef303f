/*
 * A final skill state that, as soon as it starts, ends itself and then calls EndSkill_Net on the
 * owning skill.
 */
using UnityEngine;

public class SkillExitBase : SkillStateBase 
{
	
	public override void OnStartState()
	{                
        _EndState();
	}

	private void _EndState()
	{
        EndState();

        OwnerBehaviour.OwnerSkill.EndSkill_Net();
	}




}
