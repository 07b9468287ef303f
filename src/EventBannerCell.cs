/*
 * Handles one banner in the event carousel. UpdateUI loads the event's banner prefab as a child
 * and schedules a callback at the event's end time, which asks the owning list to rebuild.
 * OnClickBanner routes a tap by event kind: an expiry warning, a daily reward popup, a hot time
 * popup, or a game zone parsed from the event's Target string. The challenge list first queries
 * the server.
 */
using MasterData;
using UnityEngine;

public class EventBannerCell : MonoBehaviour
{
    public BoxCollider2D collider;
    /// <summary>
    /// EventBannerUI sets this to its list refresh, and it runs when the event's end time is
    /// reached.
    /// </summary>
    public System.Action forceUpdateEventList;

    uint                _bannerIndex;   // 몇번째 카드인지.

    MasterEvent         _curEvent;

    GameObject          _bannerObject;

    public uint         BannerIndex
    {
        get { return _bannerIndex; }
    }

    /// <summary>
    /// Disabling drops the pending expiry refresh. Re-enabling does not restore it; only a new
    /// UpdateUI call does.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("_ForceUpdate");
    }

    public void UpdateUI(uint bannerIndex, MasterEvent masterEvent)
    {
        _bannerIndex = bannerIndex;
        _curEvent = masterEvent;

        // Cancelling first keeps at most one expiry timer per cell when UpdateUI is called again.
        this.CancelInvoke("_ForceUpdate");

        GameObject prefab = ResourceManager.Instance.LoadAsset<GameObject>(masterEvent.AssetBundle, masterEvent.BannerPrefab, LoadedAssetType.Prefab);
        // If the prefab fails to load, the cell shows nothing and no expiry timer is set.
        if( null != prefab )
        {
            _bannerObject = (GameObject)GameObject.Instantiate(prefab);
            _bannerObject.transform.parent = transform;
            PluginUtil.InitLocalTransform(_bannerObject.transform);

            // Seconds until EndDatetime on the server clock. For example, an event ending 90
            // minutes from now gives 5400 s, and events already ended get no timer.
            System.TimeSpan restTime = masterEvent.EndDatetime - Util.GetServerTime();

			if( restTime.TotalSeconds > 0 )
			{
				this.Invoke("_ForceUpdate", (float)restTime.TotalSeconds);
			}
        }
    }

    void _ForceUpdate()
    {
        if( null != forceUpdateEventList )
        {
            forceUpdateEventList();
        }
    }

    public void OnClickBanner()
    {
        // The held state is checked at tap time, independent of the expiry timer.
        if( !_curEvent.IsBeingHeld() )
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Expired_Event"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        if( _curEvent.IsWebEvent )
        {

        }
        else if( _curEvent.IsDailyRewardEvent )
        {
            // For daily reward events, Target holds the numeric id passed to the popup.
            PopupManager.Open<DailyRewardPopup>(uint.Parse(_curEvent.Target), null, null, true);
        }
        else if( _curEvent.IsHotTimeEvent )
        {
            // A false result means hot time has ended, so the user is warned and banners are told
            // to refresh.
            bool result = HotTimePopup.Open();
            if( !result )
            {
                SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_HotTimeEnded"), SimpleInfoPopupData.SimpleInfoType.Warning);

                RadioStation.EventBannerUpdated();
            }
        }
        else
        {
            // Other events name a GAME_ZONE_TYPE member in Target. Zones other than the two cases
            // below do nothing on tap.
            GAME_ZONE_TYPE targetZone = (GAME_ZONE_TYPE)System.Enum.Parse(typeof(GAME_ZONE_TYPE), _curEvent.Target);
            switch(targetZone)
            {
                case GAME_ZONE_TYPE.ChallengeModeList:
                    // The challenge list is fetched before navigating. On success, an in-progress
                    // challenge is resumed if one exists; otherwise the list opens.
                    WAS_GET_CHALLENGE_LIST challengeList = new WAS_GET_CHALLENGE_LIST();
                    challengeList.resWasDataSuccessFn += (WASPacketBase _packet) => {
                        if (0 < LocalUserData.Instance.challenge.Length)
                        {
                            MasterData.WASObject_ChellengeInfo inProgressInfo = LocalUserData.Instance.GetInprogressChallengeInfo();
                            if (inProgressInfo != null)
                            {
                                mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeMode, null, inProgressInfo.challenge_idx);
                            }
                            else
                            {
                                mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeModeList, null, null);
                            }
                        }
                        else
                        {
                            // 챌린지가 하나도 없을 경우 처리
                            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Not_Available_Challenge"), SimpleInfoPopupData.SimpleInfoType.Warning);
                        }
                    };
                    challengeList.Send(true);
                    break;

                case GAME_ZONE_TYPE.PVPBattleReady:
                    mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.PVPBattleReady, null, null);
                    break;

            }
        }
    }
}
