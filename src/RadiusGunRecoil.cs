/*
 * Gives non-AI users the radius recoil behaviour, while AI owners keep the normal AI behaviour.
 */
using UnityEngine;

public class RadiusGunRecoil : GunRecoil
{


	protected override void _CreateRecoilBehaviour(bool ai)
	{
		if (ai) {
			recoilBehaviour = GunRecoilBehaviourBase.CreateGunRecoilBehaviour (RECOIL_BEHAVIOUR_TYPE.AI_NORMAL_RECOIL);
		}
		else {
			recoilBehaviour = GunRecoilBehaviourBase.CreateGunRecoilBehaviour (RECOIL_BEHAVIOUR_TYPE.USER_RADIUS_RECOIL);
		}
	}
}
