/*
 * Data for one skill-tier row. SetTier sets Tier and works out State from it; callers fill in
 * UnlockLevel and LocalKey directly.
 */
using UnityEngine;

public class GunSkillTierCellData {

    public enum GunSkillTierCellState
    {
        CurState,
        UnlockState,
        LockState
    }

    public DefsGun.GunSkillTier Tier;
    public uint UnlockLevel;
    public GunSkillTierCellState State;
    public string LocalKey;

    public void SetTier(DefsGun.GunSkillTier tier, DefsGun.GunSkillTier curGunTier) 
    {
        Tier = tier;
        if (curGunTier == Tier) 
        {
            State = GunSkillTierCellState.CurState;
        }
        else {
            // A lower tier than the gun's is unlocked and a higher one is locked, compared by enum
            // order.
            State = (Tier < curGunTier) ? GunSkillTierCellState.UnlockState : GunSkillTierCellState.LockState;
        }
    }
}
