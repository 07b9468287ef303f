/*
 * Sets up family friendly PvP battles. Init picks the owner's or the participant's network
 * controller from the FamilyFriendlyBattleInfo passed in, and the result skips the gold box check.
 */
using UnityEngine;

public class FamilyFriendlyBattleInfo
{
    public ulong matchID;
    public bool matchOwner;
    public uint mapID;

    /// <summary>
    /// mapID defaults to 0 when the caller does not pass a map.
    /// </summary>
    public FamilyFriendlyBattleInfo(ulong match, bool owner, uint map = 0)
    {
        matchID = match;
        matchOwner = owner;
        mapID = map;
    }
}

public class BattleSceneManager_PVP_Friend_Family : BattleSceneManager_PvP_Base
{
    public FamilyFriendlyBattleInfo info;

    public override void Init(object sendData)
    {
        base.Init(sendData);

        info = sendData as FamilyFriendlyBattleInfo;

        // If sendData is of another type, info is null and this read throws.
        if (info.matchOwner)
        {
            GameObject _child = new GameObject(typeof(NetController_PVP_Friend_Family).Name);
            this.netController = _child.AddComponent<NetController_PVP_Friend_Family>();
        }
        else
        {
            GameObject _child = new GameObject(typeof(NetController_PVP_Friend_Participant_Family).Name);
            this.netController = _child.AddComponent<NetController_PVP_Friend_Participant_Family>();
        }
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }

    /// <summary>
    /// This override is empty, so gold box needAction is left unchanged.
    /// </summary>
    protected override void TriggerCheck()
    {
    }
}
