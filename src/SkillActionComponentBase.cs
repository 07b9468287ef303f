/*
 * Base component holding a target transform and a controller type that defaults to TEST.
 */
using UnityEngine;

public class SkillActionComponentBase : MonoBehaviour
{
    /// <summary>
    /// 스킬 대상
    /// </summary>
	public Transform target;

    public MAFIA.SKILL_CONTROLLER_TYPE skillControllerType = MAFIA.SKILL_CONTROLLER_TYPE.TEST;
}
