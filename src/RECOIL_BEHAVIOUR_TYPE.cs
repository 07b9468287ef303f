/// <summary>
/// The recoil behaviour GunRecoilBehaviourBase.CreateGunRecoilBehaviour builds for a gun.
/// </summary>
public enum RECOIL_BEHAVIOUR_TYPE
{
	USER_NORMAL_RECOIL,
	USER_RADIUS_RECOIL,
	AI_NORMAL_RECOIL,
}
