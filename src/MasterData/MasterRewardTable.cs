using System;
using UnityEngine;
using Singleton;

namespace MasterData {

/// <summary>
/// 보상 완료 후 보여줄 UI 데이터
/// </summary>
[Serializable]
public class MasterRewardTable
{
    /// <summary>
    /// Reward display row, keyed by Type1 and Type2.
    /// </summary>
    public uint     Type1;
    public uint     Type2;
    public uint     Order;
    public string   Desc;
    public string   Icon_Rtexture;
    public uint     RewardGrade;
    public string   RewardUIType;
    public string   Name_Local;
    public string   Name_Reward_Type;
    public string   Challenge_Icon_Rtexture;

    DefsReward.RewardUIType _reward_ui_type;

    /// <summary>
    /// '보상명' 가져오기
    /// </summary>
    /// <returns>The reward name.</returns>
    public string GetRewardName()
    {
        string retVal = Localization.Get(Name_Local);
        // An empty localization result shows "No Name" instead of a blank label.
        if (retVal.Length == 0)
        {
            retVal = "No Name";
        }
        return retVal;
    }
    
    /// <summary>
    /// '보상타입명' 가져오기
    /// </summary>
    /// <returns>The reward type name.</returns>
    public string GetRewardTypeName()
    {
        return Localization.Get(Name_Reward_Type);
    }

    /// <summary>
    /// '보상연출' 가져오기
    /// </summary>
    /// <value>The reward U.</value>
    public DefsReward.RewardUIType RewardUI
    {
        get
        {
            // None marks the cache as empty. A name outside the enum throws.
            if (_reward_ui_type == DefsReward.RewardUIType.None)
            {
                _reward_ui_type = (DefsReward.RewardUIType)Enum.Parse(typeof(DefsReward.RewardUIType), RewardUIType);
            }
            return _reward_ui_type;
        }
    }
    /// <summary>
    /// 보상 아이콘 가져오기
    /// </summary>
    /// <returns>The reward icon.</returns>
    public Texture GetRewardIcon()
    {
        // Both icons come from the same reward icons bundle as local assets.
        return Singleton<ResourceManager>.Instance.LoadAsset<Texture>
            ("ui__texture__reward__rewardicons", Icon_Rtexture, LoadedAssetType.Local);
    }
    /// <summary>
    /// 챌린지 보상 아이콘 가져오기
    /// </summary>
    /// <returns>The challenge reward icon.</returns>
    public Texture GetChallengeRewardIcon()
    {
        return Singleton<ResourceManager>.Instance.LoadAsset<Texture>
            ("ui__texture__reward__rewardicons", Challenge_Icon_Rtexture, LoadedAssetType.Local);
    }
}
}
