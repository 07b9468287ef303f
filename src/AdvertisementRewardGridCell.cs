/*
 * Renders one reward in a grid cell: the data item, which must be a BaseReward, sets the reward
 * card, then the FSM receives "Init".
 */
using UnityEngine;
using HutongGames.PlayMaker;
using MasterData;

public class AdvertisementRewardGridCell : GridCellBase
{
    public PrefabRewardCard prefabRewardCard;
    public PlayMakerFSM fsm;

    #region Init
    protected override void UpdateCellData(object data)
    {
        BaseReward baseReward = (BaseReward)data;

        prefabRewardCard.Instance.SetReward(baseReward.type1, baseReward.type2, baseReward.amount);

        fsm.SendEvent("Init");
    }
    #endregion
}
