/*
 * Base ad controller whose defaults report NO_FILL and refuse to show, so ADManager never picks
 * it. On completion it reports its stored type and argument.
 */
using UnityEngine;
using Singleton;

public class AdControllerBase : MonoBehaviour
{
    public string Android_Ad_GameID;
    public string IOS_Ad_GameID;

    protected AdRewardType      RewardType;
    protected object            Arg;

    public virtual AdsState GetState(AdRewardType adsType)
    {
        return AdsState.NO_FILL;
    }

    public virtual void InitAD()
    {
    }

    protected virtual void RequestInterstitialAd()
    {
    }

    public virtual void OnShownInterstitialAd(object arg)
    {
        // Uses the RewardType and Arg fields, not the arg parameter, so they must hold the shown
        // ad's values.
        Singleton<ADManager>.Instance.RequestAdvertisementComplete(RewardType, Arg);
    }

    public virtual void OnFailInterstitialAd(object arg)
    {       
    }

    public virtual bool ShowInterstitialAd(AdRewardType rewardType, object arg)
    {
        return false;
    }
}
