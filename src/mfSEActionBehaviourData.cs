/*
 * Component holding one sender record and one target list as plain fields.
 */
using UnityEngine;

public class mfSEActionBehaviourData : MonoBehaviour {
    public MafiaPacket.StatusEffectTarget myInfo;
    public MafiaPacket.StatusEffectTargetInfos targetInfos;
}
