/*
 * Carries everything the gun select popup needs: the challenge, the target slot, the gun ids to
 * leave out and the callback that receives the chosen gun.
 */
using UnityEngine;
using System.Collections.Generic;
using MasterData;

public class ChallengeGunSelectPopupData
{
    public GunSlot targetSlot;
    public MasterData.WASObject_ChellengeInfo challengeInfo;
    public List<uint> removeGuns = new List<uint>();
    public System.Action<WAS_ChallengeGunInfo> selectGun;

    public ChallengeGunSelectPopupData(MasterData.WASObject_ChellengeInfo info, GunSlot slot, List<uint> remove, System.Action<WAS_ChallengeGunInfo> select)
    {
        challengeInfo = info;
        targetSlot = slot;
        // The passed list replaces the default empty list.
        removeGuns = remove;
        selectGun = select;
    }
}
