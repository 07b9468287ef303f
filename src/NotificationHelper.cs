/*
 * Static publish/subscribe hub that lets game systems announce state changes to UI and other
 * listeners without holding references to each other. Most notifications are a public static event
 * paired with a method of similar name that raises it only when it has subscribers. A separate
 * string-keyed dictionary of ObjectVoid callbacks serves keys chosen at run time. A few raises add
 * their own rules: the five per-currency notifications can be muted by a static flag, two events
 * clear themselves after firing, MatchReply also advances the battle step, and PopupBack walks a
 * stack of BackButtonData to run the back action of the newest still-open popup. All state is
 * static, so a subscription stays in place until it is removed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Button = UnityEngine.UI.Button;
using ToggleGroup = UnityEngine.UI.ToggleGroup;
using Dropdown = UnityEngine.UI.Dropdown;

using MafiaDebug;
using Debug = MafiaDebug.Debug;

#pragma warning disable
/// <summary>
/// Pairs a popup id with the action that PopupBack runs when that popup is the newest open entry on
/// the OnPopupBack stack.
/// </summary>
public class BackButtonData
{
    public string popupID;
    /// <summary>
    /// May be null; PopupBack then consumes the entry without calling anything.
    /// </summary>
    public RadioStation.DefaultVoid backFunc;

    public BackButtonData(string id, RadioStation.DefaultVoid back)
    {
        popupID = id;
        backFunc = back;
    }
}
public class RadioStation
{
    #region Enum
    public const string GunCompanyGunAlram = "GunCompanyGunAlram";
    #endregion

    #region Key Type Void Callback
    /// <summary>
    /// Maps a key to one combined ObjectVoid delegate. A key whose callbacks were all removed stays
    /// in the dictionary with a null value, and ExecCallback reports that case differently from a
    /// key that was never added.
    /// </summary>
    private static Dictionary<string, System.Delegate> voidCallbackDic = new Dictionary<string, Delegate>();

    public delegate void ObjectVoid(object data);

    /// <summary>
    /// Appends callback to the key's multicast chain. A new key is first stored as null so that the
    /// combine below starts from null, which yields callback alone. Registering the same callback
    /// twice makes it run twice on each ExecCallback.
    /// </summary>
    public static void RegistCallback(string key, ObjectVoid callback)
    {
        if (!voidCallbackDic.ContainsKey(key))
        {
            voidCallbackDic.Add(key, null);
        }

        voidCallbackDic[key] = (ObjectVoid)voidCallbackDic[key] + callback;
    }

    public static void UnRegistCallback(string key, ObjectVoid callback)
    {
        if (voidCallbackDic.ContainsKey(key))
        {
            // Removes the last registered occurrence of callback. Removing a callback that was
            // never added leaves the chain unchanged, and removing the final one sets the entry to
            // null without deleting the key.
            voidCallbackDic[key] = (ObjectVoid)voidCallbackDic[key] - callback;
        }
        else
        {
            // An unknown key is only logged, not thrown.
            Debug.LogErrorFormat("Error RadioStation - UnRegistCallback - key : {0}", key);
        }
    }

    /// <summary>
    /// Invokes every callback under key synchronously, in registration order, passing arg to each.
    /// A key never registered and a key emptied by UnRegistCallback are logged as two different
    /// errors. If a callback throws, the callbacks after it do not run.
    /// </summary>
    public static void ExecCallback(string key, object arg)
    {
        if (voidCallbackDic.ContainsKey(key))
        {
            ObjectVoid callbackFunc = (ObjectVoid)voidCallbackDic[key];
            if (callbackFunc != null)
            {
                callbackFunc(arg);
            }
            else
            {
                Debug.LogErrorFormat("Error RadioStation - ExecCallback CallBack is Null - key : {0}", key);
            }
        }
        else
        {
            Debug.LogErrorFormat("Error RadioStation - ExecCallback Not Regsted - key : {0}", key);
        }
    }
    #endregion

    #region Game
    /// <summary>
    /// Shared delegate shapes for the events below; DefaultVoid also types BackButtonData.backFunc.
    /// </summary>
    public delegate void DefaultVoid();
    public delegate void VoidInt(int value);
    public delegate void VoidUInt(uint value);
    /// <summary>
    /// Every event and raise pair in this class follows one pattern: the raise method checks for
    /// subscribers and invokes them on the caller's thread in subscription order, and with no
    /// subscribers the call does nothing. A subscriber stays referenced by the static event until
    /// it removes itself.
    /// </summary>
    public static event DefaultVoid OnDuelLoadStart;
    public static void DuelLoadStart()
    {
        if ( OnDuelLoadStart != null )
            OnDuelLoadStart();
    }
    public static event DefaultVoid OnDuelLoaded;
    public static void DuelLoaded()
    {
        if ( OnDuelLoaded != null )
            OnDuelLoaded();
    }

    public static event DefaultVoid OnDuelLoadEnd;
    public static void DuelLoadEnd()
    {
        if ( OnDuelLoadEnd != null )
            OnDuelLoadEnd();
    }

    public static event DefaultVoid OnDuelStart;
    public static void DuelStart()
    {
        if ( OnDuelStart != null )
            OnDuelStart();
    }

    /// <summary>
    /// The data object is handed to subscribers unchanged; its type is left to sender and receiver.
    /// </summary>
    public static event ObjectVoid OnDuelEnd;
    public static void DuelEnd(object data)
    {
        if ( OnDuelEnd != null )
        {
            OnDuelEnd(data);
        }
    }
    #endregion

    #region UserData
    public static event DefaultVoid OnUserDataLoaded;
    public static void UserDataLoaded()
    {
        if ( OnUserDataLoaded != null )
            OnUserDataLoaded();
    }

    public static event DefaultVoid OnUserDataUpdated;
    public static void UserDataUpdated()
    {
        if ( OnUserDataUpdated != null )
            OnUserDataUpdated();
    }
    #endregion

    #region GunStand
    public static event DefaultVoid OnGunStandEnable;
    public static void GunStandEnable()
    {
        if(OnGunStandEnable != null )
            OnGunStandEnable();
    }
    public static event DefaultVoid OnGunStandDisable;
    public static void GunStandDisable()
    {
        if(OnGunStandDisable != null )
            OnGunStandDisable();
    }
    /// <summary>
    /// Carries the gun category together with the gun master id, both passed through as given.
    /// </summary>
    public delegate void GunStandUpdateDelegate( GunCategory category, uint gunMasterID );
    public static event GunStandUpdateDelegate OnGunStandUpdated;
    public static void GunStandUpdated(GunCategory category, uint gunMasterID)
    {
        if(OnGunStandUpdated != null )
            OnGunStandUpdated(category, gunMasterID);
    }

    public static event VoidUInt OnGunLevelUp;
    /// <summary>
    /// Passes the gun id through to subscribers unchanged.
    /// </summary>
    public static void GunLevelUp( uint gunID )
    {
        if ( OnGunLevelUp != null )
            OnGunLevelUp( gunID );
    }

    public delegate void GunStandSelectedDelegate( MasterData.WAS_GunInfo gunInfo );
    public static event DefaultVoid OnGunEquipped;
    public static void GunEquipped()
    {
        if (OnGunEquipped != null) 
            OnGunEquipped();
    }
    #endregion

    #region PVE
    public static event DefaultVoid OnPveInfoUpdated;
    public static void PveInfoUpdated()
    {
        if ( OnPveInfoUpdated != null )
            OnPveInfoUpdated();
    }
    public static event VoidUInt OnSpecifiedCarUpdate;
    /// <summary>
    /// Despite the region, subscribers receive the value under the parameter name gunID.
    /// </summary>
    public static void SpecifiedCarUpdate(uint gunID )
    {
        if( OnSpecifiedCarUpdate != null )
            OnSpecifiedCarUpdate(gunID);
    }
    #endregion

    #region Currency
    /// <summary>
    /// While true, ExpUpdated, CashUpdated, GoldUpdated, DirtyMoneyUpdated and FamilyPointUpdated
    /// return without notifying, and the skipped notifications are not queued. CurrencyUpdated is
    /// not gated. The flag stays set until SetStopCurrencyUpdate(false) or DoCurrencyAnimation
    /// clears it.
    /// </summary>
    static bool StopCurrencyUpdate = false;

    public static void SetStopCurrencyUpdate( bool value )
    {
        StopCurrencyUpdate = value;
    }

    /// <summary>
    /// Releases the mute, then replays each per-currency notification with animation requested,
    /// followed by the general CurrencyUpdated. The flag must be cleared first, because each
    /// per-currency raise returns early while it is set.
    /// </summary>
    public static void DoCurrencyAnimation()
    {
        SetStopCurrencyUpdate(false);
        ExpUpdated(true);
        CashUpdated(true);
        GoldUpdated(true);
        DirtyMoneyUpdated(true);
        FamilyPointUpdated(true);
        CurrencyUpdated();
    }

    /// <summary>
    /// The bool is named clear here, but each event gives it its own meaning: useAnimation for the
    /// currencies, and forcelock, active or isWin for the story and review events.
    /// </summary>
    public delegate void VoidBool( bool clear );
    public static event VoidBool OnExpUpdated;
    public static void ExpUpdated(bool useAnimation)
    {
        // Checked before the subscriber test, so a muted call does nothing even when handlers
        // exist.
        if (StopCurrencyUpdate) return;
        if ( OnExpUpdated != null )
            OnExpUpdated(useAnimation);
    }
    public static event VoidBool OnCashUpdated;
    public static void CashUpdated(bool useAnimation)
    {
        if (StopCurrencyUpdate) return;
        if ( OnCashUpdated != null )
            OnCashUpdated(useAnimation);
    }

    public static event VoidBool OnGoldUpdated;
    public static void GoldUpdated(bool useAnimation)
    {
        if (StopCurrencyUpdate) return;
        if ( OnGoldUpdated != null )
            OnGoldUpdated(useAnimation);
    }

    public static event VoidBool OnDirtyMoneyUpdated;
    public static void DirtyMoneyUpdated(bool useAnimation)
    {
        if (StopCurrencyUpdate) return;
        if ( OnDirtyMoneyUpdated != null )
            OnDirtyMoneyUpdated(useAnimation);
    }

    public static event VoidBool OnFamilyPointUpdated;
    public static void FamilyPointUpdated(bool useAnimation)
    {
        if (StopCurrencyUpdate) return;
        if ( OnFamilyPointUpdated != null )
            OnFamilyPointUpdated(useAnimation);
    }

    /// <summary>
    /// Not gated by StopCurrencyUpdate, so it fires even while the per-currency notifications are
    /// muted.
    /// </summary>
    public static event DefaultVoid OnCurrencyUpdated;
    public static void CurrencyUpdated()
    {
        if ( OnCurrencyUpdated != null )
            OnCurrencyUpdated();
    }
    #endregion

    #region Neutral
    public static event DefaultVoid OnOpenNeutralMenu;
    public static void OpenNeutralMenu()
    {
        if( OnOpenNeutralMenu != null )
            OnOpenNeutralMenu();
    }
    #endregion

    #region TitleZone
    public static event DefaultVoid OnLoadCompleteInTitleZone;
    public static void LoadCompleteInTitleZone()
    {
        if( OnLoadCompleteInTitleZone != null )
            OnLoadCompleteInTitleZone();
    }
    #endregion

    #region QUEST

    public static event DefaultVoid OnQuestRewardUpdated;
    public static void QuestRewardUpdated()
    {
        if( OnQuestRewardUpdated != null )
            OnQuestRewardUpdated();
    }

    #endregion

    #region Mercenary
    public static event DefaultVoid OnMercenaryUpdated;
    public static void MercenaryUpdated()
    {
        if( OnMercenaryUpdated != null )
            OnMercenaryUpdated();
    }

    public static event DefaultVoid OnMercenaryPopupClosed;
    public static void MercenaryPopupClosed()
    {
        if( OnMercenaryPopupClosed != null )
            OnMercenaryPopupClosed();
    }

    public static event DefaultVoid OnMercenaryJobFinished;
    public static void MercenaryJobFinished()
    {
        if( OnMercenaryJobFinished != null )
            OnMercenaryJobFinished();
    }
    #endregion

    #region Tutorial
    public static event DefaultVoid OnTutorialJackDataLoaded;
    /// <summary>
    /// Raises OnTutorialJackDataLoaded; the method and event names differ.
    /// </summary>
    public static void JackDataLoaded()
    {
        if ( OnTutorialJackDataLoaded != null )
            OnTutorialJackDataLoaded();
    }
    #endregion

    #region Battle
    /// <summary>
    /// The estimated time is forwarded unchanged to subscribers.
    /// </summary>
    public static event VoidInt OnUpdateEstimatedMatchTime;
    public static void UpdateEstimatedMatchTime(int estimatedTime)
    {
        if (OnUpdateEstimatedMatchTime != null)
            OnUpdateEstimatedMatchTime(estimatedTime);
    }

    public static event DefaultVoid OnEnemyDataLoaded;
    public static void EnemyDataLoaded()
    {
        if (OnEnemyDataLoaded != null)
            OnEnemyDataLoaded();
    }

    public static event DefaultVoid OnStartBattleLoading;
    public static void StartBattleLoading()
    {
        if (OnStartBattleLoading != null)
            OnStartBattleLoading();
    }
    #endregion

    #region MainTitle
    public static event DefaultVoid OnMainTitleEnd;
    /// <summary>
    /// Raises OnMainTitleEnd; the method name is spelled MainTileEnd.
    /// </summary>
    public static void MainTileEnd()
    {
        if (OnMainTitleEnd != null)
            OnMainTitleEnd();
    }
    #endregion

    #region Popup
    /// <summary>
    /// Public list used as a stack of back-button handlers. PopupBack pops from the end, so the
    /// most recently added entry is considered first. Entries whose popups closed some other way
    /// stay here until PopupBack discards them.
    /// </summary>
    public static BetterList<BackButtonData> OnPopupBack = new BetterList<BackButtonData>();
    /// <summary>
    /// Runs the back action of the newest entry whose popup is still open. Example: with entries
    /// [A, B, C], C's popup closed and B's open, C is popped and dropped, then B is popped and
    /// B.backFunc runs, leaving [A].
    /// </summary>
    public static void PopupBack()
    {
        // An empty stack returns at once.
        if (OnPopupBack.size < 1) return;

        BackButtonData back = null;
        while(OnPopupBack.size > 0)
        {
            back = OnPopupBack.Pop();
            // An entry is popped before it is checked, so null entries and entries whose popup is
            // no longer open are discarded. The loop stops at the first open one, which has also
            // been removed.
            if (back != null && PopupManager.IsOpendPopup(back.popupID))
                break;
            // Reset so that draining the whole stack without a match leaves back null and nothing
            // runs.
            back = null;
        }

        // Runs at most one back action per call, even if several open popups have entries.
        if (back != null && back.backFunc != null) back.backFunc();
    }
    #endregion

    #region Mission
    public static event DefaultVoid OnUpdateJob;
    public static void UpdateJob()
    {
        if (OnUpdateJob != null)
            OnUpdateJob();
    }

    public static event DefaultVoid OnUpdateBingo;
    public static void UpdateBingo()
    {
        if (OnUpdateBingo != null)
            OnUpdateBingo();
    }
    #endregion

    #region Money
    public static event DefaultVoid OnLockMoneyBar;
    public static void LockMoneyBar()
    {
        if (OnLockMoneyBar != null)
            OnLockMoneyBar();
    }

    public static event DefaultVoid OnUnLockMoneyBar;
    public static void UnLockMoneyBar()
    {
        if (OnUnLockMoneyBar != null)
            OnUnLockMoneyBar();
    }
    #endregion

    #region Story Mode

    public static event VoidBool OnStoryModeTouchLock;
    /// <summary>
    /// Forwards the forcelock flag to subscribers unchanged.
    /// </summary>
    public static void StoryModeTouchLock(bool forcelock)
    {
        if (OnStoryModeTouchLock != null)
            OnStoryModeTouchLock(forcelock);
    }
    #region Story Mode - Battle End
    public static event DefaultVoid OnScenarioBattleEnd;
    /// <summary>
    /// One-shot event: after invoking, it is cleared, so each subscriber runs at most once and must
    /// subscribe again for the next battle end. Because clearing comes after the call, a handler
    /// added during the invocation is cleared too.
    /// </summary>
    public static void ScenarioBattleEnd()
    {
        if (OnScenarioBattleEnd != null)
        {
            OnScenarioBattleEnd();
            OnScenarioBattleEnd = null;
        }
    }
    /// <summary>
    /// Lets callers see whether a one-shot handler is still pending, since ScenarioBattleEnd
    /// empties the event.
    /// </summary>
    public static bool ExistScenarioBattleEndEvent () 
    {
        return !(OnScenarioBattleEnd == null);
    }
    #endregion
    #region Story Mode - Spot
    public static event DefaultVoid OnScenarioUpdated;
    public static void ScenarioUpdated()
    {
        if (OnScenarioUpdated != null)
            OnScenarioUpdated();
    }
    #endregion
    #region Story Mode - Loading
    public static event VoidBool OnScenarioLoading;
    /// <summary>
    /// Forwards the active flag to subscribers unchanged.
    /// </summary>
    public static void ScenarioLoading( bool active )
    {
        if( OnScenarioLoading != null )
            OnScenarioLoading( active );
    }
    #endregion
    #endregion

    #region Options
    public static event DefaultVoid OnOptionUpdate;
    public static void OptionUpdate()
    {
        if (OnOptionUpdate != null) OnOptionUpdate();
    }
    #endregion

    #region Mail
    public static event DefaultVoid OnMailUpdate;
    public static void MailUpdate()
    {
        if (OnMailUpdate != null) OnMailUpdate();
    }
    #endregion

    #region 특성
    public static event DefaultVoid OnTalentPageUpdate;
    public static void TalentPageUpdate()
    {
        if (OnTalentPageUpdate != null) OnTalentPageUpdate();
    }

    public static event DefaultVoid OnTalentPointUpdate;
    public static void TalentPointUpdate()
    {
        if (OnTalentPointUpdate != null) OnTalentPointUpdate();
    }
    #endregion

    #region 자동완성
    public static event DefaultVoid OnMemberUpdated;
    public static void MemberUpdated()
    {
        if (OnMemberUpdated != null) OnMemberUpdated();
    }
    #endregion

    #region 듀얼 입장
    //다듀얼에서 StepChange 를 받음
    public delegate void VoidBattleStep(BattleStep value);
    /// <summary>
    /// Battle step listeners; MatchReply also raises this with MatchServer_Connected_Enter.
    /// </summary>
    public static event VoidBattleStep OnBattleStepChange;
    public static void BattleStepChange(BattleStep value)
    {
        if (OnBattleStepChange != null) OnBattleStepChange(value);
    }

    //매치서버 연결후, 매치 정보 받음
    public static event DefaultVoid OnMatchReply;
    /// <summary>
    /// Match reply handlers run first, then step listeners receive MatchServer_Connected_Enter, so
    /// step handlers see any state the reply handlers set. The step change is raised even when
    /// OnMatchReply has no subscribers.
    /// </summary>
    public static void MatchReply()
    {
        if (OnMatchReply != null) OnMatchReply();
        BattleStepChange(BattleStep.MatchServer_Connected_Enter);
    }

    //듀얼화면 취소시
    public static event DefaultVoid OnMatchCanceled;
    /// <summary>
    /// Covers cancelling from the duel screen, before a match server connection.
    /// </summary>
    public static void MatchCanceled()
    {
        if (OnMatchCanceled != null) OnMatchCanceled();
    }

    //매치서버 연결 후 취소시
    public static event DefaultVoid OnBattleCanceled;
    /// <summary>
    /// Covers cancelling after connecting to the match server; friendly matches use
    /// BattleCanceledForFriendly instead.
    /// </summary>
    public static void BattleCanceled()
    {
        if (OnBattleCanceled != null) OnBattleCanceled();
    }

    //매치서버 연결 후 취소시 : 친선전
    public static event DefaultVoid OnBattleCanceledForFriendly;
    public static void BattleCanceledForFriendly()
    {
        if (OnBattleCanceledForFriendly != null) OnBattleCanceledForFriendly();
    }
    #endregion

    #region 상점
    public static event DefaultVoid OnUpdateShopTab;
    public static void UpdateShopTab()
    {
        if(OnUpdateShopTab != null) OnUpdateShopTab();
    }
    #endregion
    #region NEW

    public static event DefaultVoid OnNewGunSaved;
    public static void NewGunSaved()
    {
        if (OnNewGunSaved != null) OnNewGunSaved();
    }

    public static event DefaultVoid OnCompanyNewGunSaved;
    public static void CompanyNewGunSaved()
    {
        if (OnCompanyNewGunSaved != null) OnCompanyNewGunSaved();
    }

    public static event DefaultVoid OnNewCarSaved;
    public static void NewCarSaved()
    {
        if (OnNewCarSaved != null) OnNewCarSaved();
    }

    public static event DefaultVoid OnNewCharacterSaved;
    public static void NewCharacterSaved()
    {
        if (OnNewCharacterSaved != null) OnNewCharacterSaved();
    }

    public static event DefaultVoid OnNewAgitSaved;
    public static void NewAgitSaved()
    {
        if (OnNewAgitSaved != null) OnNewAgitSaved();
    }
    #endregion

    #region 캐릭터

    public static event DefaultVoid OnCostumeUpdate;
    public static void CostumeUpdate()
    {
        if (OnCostumeUpdate != null)
            OnCostumeUpdate();
    }
    #endregion
    #region 무기 상세 팝업UI
    public static event VoidUInt OnGunAddOnUpdate;
    /// <summary>
    /// The id is forwarded unchanged.
    /// </summary>
    public static void GunAddOnUpdate(uint id)
    {
        if (OnGunAddOnUpdate != null) OnGunAddOnUpdate(id);
    }

    public static event VoidUInt OnSpecifiedGunUpdate;
    public static void SpecifiedGunUpdate(uint id )
    {
        if ( OnSpecifiedGunUpdate != null ) OnSpecifiedGunUpdate(id);
    }
    #endregion
    #region 차량탭 전신 UI
    public static event VoidUInt OnAccessoryUpdate;
    public static void AccessoryUpdate(uint id)
    {
        if (OnAccessoryUpdate != null) OnAccessoryUpdate(id);
    }
    #endregion

    #region 요원탭 전신 UI
    public static event VoidUInt OnSpecifiedCharacterUpdate;
    public static void SpecifiedCharacterUpdate(uint id)
    {
        if (OnSpecifiedCharacterUpdate != null) OnSpecifiedCharacterUpdate(id);
    }
    #endregion

	#region 스폰서 UI
	public static event VoidUInt OnSponsorUpdate;
	/// <summary>
	/// The sponsor index is forwarded unchanged to subscribers.
	/// </summary>
	public static void SponsorUpdate(uint sponsorIdx)
	{
		if(OnSponsorUpdate != null) OnSponsorUpdate(sponsorIdx);
	}
	#endregion

    #region 듀얼조각 상자
    public static event DefaultVoid OnPvPBoxUpdate;
    public static void PvPBoxUpdate()
    {
        if(OnPvPBoxUpdate != null) OnPvPBoxUpdate();
    }
    #endregion
    #region 듀얼조각 미션
    public static event DefaultVoid OnPvPMissionUpdate;
    public static void PvPMissionUpdate()
    {
        if (OnPvPMissionUpdate != null) OnPvPMissionUpdate();
    }
    #endregion

    #region Contents Checker
    public static event DefaultVoid OnContentsCheckerUpdate;
    public static void ContentsCheckerUpdate()
    {
        if (OnContentsCheckerUpdate != null) OnContentsCheckerUpdate();
    }
    #endregion

    #region 무기 UI
    public static event DefaultVoid OnMyATKChanged;
    public static void MyATKChanged()
    {
        if (OnMyATKChanged != null) OnMyATKChanged();
    }
    /// <summary>
    /// Delegate shape for three gun infos; GunsATKUpdate passes its three arguments through in the
    /// same order.
    /// </summary>
    public delegate void VoidThreeGuns(MasterData.WAS_GunInfo gun1, MasterData.WAS_GunInfo gun2, MasterData.WAS_GunInfo gun3);
    public static event VoidThreeGuns OnGunsATKUpdate;
    public static void GunsATKUpdate(MasterData.WAS_GunInfo gun1, MasterData.WAS_GunInfo gun2, MasterData.WAS_GunInfo gun3)
    {
        if (OnGunsATKUpdate != null) OnGunsATKUpdate(gun1,gun2,gun3);
    }
    #endregion

    #region NGUI - OBJECT SYNC
    public delegate void VoidDoubleGameObject(GameObject obj1, GameObject obj2);
    public static event VoidDoubleGameObject OnActionStarted;
    /// <summary>
    /// Forwards the cleared spot object first and the next spot object second to OnActionStarted.
    /// </summary>
    public static void StartStoryAction(GameObject ClearSpotObject, GameObject NextSpotObject)
    {
        if (OnActionStarted != null) OnActionStarted(ClearSpotObject, NextSpotObject);
    }
    #endregion

    #region Tutorial

    public static event DefaultVoid OnTutorialTriggerRefresh;
    public static void TutorialTriggerRefresh()
    {
        if( OnTutorialTriggerRefresh != null )
            OnTutorialTriggerRefresh();
    }

    public static event DefaultVoid OnTutorialRefresh;
    public static void TutorialRefresh()
    {
        if( OnTutorialRefresh != null )
            OnTutorialRefresh();
    }

    public static event DefaultVoid OnActionGuideRefresh;
    public static void ActionGuideRefresh()
    {
        if( OnActionGuideRefresh != null )
            OnActionGuideRefresh();
    }

    public static event DefaultVoid OnDefaultTutorialEnd;
    public static void DefaultTutorialEnd()
    {
        if( OnDefaultTutorialEnd != null )
            OnDefaultTutorialEnd();
    }

    public static event VoidUInt OnTutorialEnd;
    /// <summary>
    /// The finished tutorial's id is passed through unchanged.
    /// </summary>
    public static void TutorialEnd(uint tutorialID)
    {
        if( OnTutorialEnd != null )
            OnTutorialEnd( tutorialID );
    }

    public static event DefaultVoid OnStoryUnlockInfo;
    /// <summary>
    /// Same one-shot rule as ScenarioBattleEnd: subscribers run once and the event is then cleared,
    /// along with any handler added during the call.
    /// </summary>
    public static void ShowStoryUnlockInfo()
    {
        if( OnStoryUnlockInfo != null )
        {
            OnStoryUnlockInfo();
            OnStoryUnlockInfo = null;
        }
    }
    #endregion

    #region NaverHome

    public static event DefaultVoid OnClickNaverHomeBtn;
    public static void ClickNaverHomeBtn()
    {
        if( OnClickNaverHomeBtn != null )
            OnClickNaverHomeBtn();
    }

    public static event DefaultVoid OnClosekNaverHome;
    public static void CloseNaverHome()
    {
        if( OnClosekNaverHome != null )
            OnClosekNaverHome();
    }

    #endregion

    #region ShopPackage
    public static event DefaultVoid OnShopPackageUpdate;
    public static void ShopPackageUpdate()
    {
        if( OnShopPackageUpdate != null )
            OnShopPackageUpdate();
    }

    public static event DefaultVoid OnShopPackageCellUpdate;
    public static void ShopPackageCellUpdate()
    {
        if( OnShopPackageCellUpdate != null )
            OnShopPackageCellUpdate();
    }

    #endregion

    #region family
    public static event DefaultVoid OnUpdateMyFamilyInfo;
    public static void UpdateMyFamilyInfo()
    {
        if( OnUpdateMyFamilyInfo != null )
            OnUpdateMyFamilyInfo();
    }

    public static event DefaultVoid OnUpdateMyFamilyMember;
    public static void UpdateMyFamilyMember()
    {
        if( OnUpdateMyFamilyMember != null )
            OnUpdateMyFamilyMember();
    }
    #endregion

    #region Fabric&TPS
    public static event DefaultVoid OnBackgroundApplication;
    /// <summary>
    /// Raised for the application going to the background; ForgroundApplication is its counterpart.
    /// </summary>
    public static void BackgroundApplication()
    {
        if( OnBackgroundApplication != null )
            OnBackgroundApplication();
    }
    public static event DefaultVoid OnForgroundApplication;
    public static void ForgroundApplication()
    {
        if( OnForgroundApplication != null )
            OnForgroundApplication();
    }

    public static event DefaultVoid OnFaceCamToggle;
    public static void FaceCamToggle()
    {
        if(OnFaceCamToggle != null )
            OnFaceCamToggle();
    }
    #endregion

    #region Record
    public static event DefaultVoid OnRecordCallback;
    public static void RecordCallback()
    {
        if(OnRecordCallback != null )
            OnRecordCallback();
    }
    #endregion

    #region ChangeName
        public static event DefaultVoid OnChangeNameCallBack;
        /// <summary>
        /// Raises OnChangeNameCallBack, whose name uses a capital B unlike this method.
        /// </summary>
        public static void ChangeNameCallback()
        {
            if(OnChangeNameCallBack != null )
                OnChangeNameCallBack();
        }
    #endregion

    #region Package
    public static event DefaultVoid OnBoxLimitUpdate;
    public static void BoxLimitUpdate()
    {
        if(OnBoxLimitUpdate != null)
            OnBoxLimitUpdate();
    }

    public static event DefaultVoid OnPackageCooltimeEnded;
    public static void PackageCooltimeEnded()
    {
        if(OnPackageCooltimeEnded != null )
            OnPackageCooltimeEnded();
    }
    #endregion

    #region SeasonPass
    public static event DefaultVoid OnSeasonPassUpdated;
    public static void SeasonPassUpdated()
    {
        if( OnSeasonPassUpdated != null )
            OnSeasonPassUpdated();
    }
    #endregion

    #region OnDailyRewardUpdated
    public static event VoidUInt OnDailyRewardUpdated;
    /// <summary>
    /// The schedule id is forwarded unchanged.
    /// </summary>
    public static void DailyRewardUpdated( uint scheduleID )
    {
        if(OnDailyRewardUpdated != null )
            OnDailyRewardUpdated(scheduleID);
    }
    #endregion

    #region OnAdvertisementUpdated

    public static event DefaultVoid OnAdvertisementUpdated;
    public static void AdvertisementUpdated()
    {
        if( OnAdvertisementUpdated != null )
            OnAdvertisementUpdated();
    }

    public static event DefaultVoid OnAdvertisementBoxUpgraded;
    public static void AdvertisementBoxUpgraded()
    {
        if( OnAdvertisementBoxUpgraded != null )
            OnAdvertisementBoxUpgraded();
    }
    #endregion

    #region OnEventBannerUpdated
    public static event DefaultVoid OnEventBannerUpdated;
    public static void EventBannerUpdated()
    {
        if( OnEventBannerUpdated != null )
        OnEventBannerUpdated();
    }
    #endregion

    #region OnReviewChecked
    public static event DefaultVoid OnReviewChecked;
    public static void ReviewChecked()
    {
        if( OnReviewChecked != null )
            OnReviewChecked();
    }

    public static event VoidBool OnCalcReviewCondition;
    /// <summary>
    /// The match result flag is forwarded unchanged.
    /// </summary>
    public static void CalcReviewCondition( bool isWin )
    {
        if ( OnCalcReviewCondition != null )
            OnCalcReviewCondition( isWin );
    }
    #endregion

    #region 타임패스
    public static event DefaultVoid OnTimePassRewardUpdated;
    public static void TimePassRewardUpdated()
    {
        if ( OnTimePassRewardUpdated != null )
            OnTimePassRewardUpdated();
    }

    public static event DefaultVoid OnTimePassShopUpdated;
    public static void TimePassShopUpdated()
    {
        if ( OnTimePassShopUpdated != null )
            OnTimePassShopUpdated();
    }

    public static event DefaultVoid OnTimePassProgressUpdated;
    public static void TimePassProgressUpdated ()
    {
        if ( OnTimePassProgressUpdated != null )
            OnTimePassProgressUpdated();
    }
    #endregion

    #region OnSearchFriendlyBattle
    public static event DefaultVoid OnSearchFriendlyBattle;
    public static void SearchFriendlyBattle ()
    {
        if ( OnSearchFriendlyBattle != null )
            OnSearchFriendlyBattle();
    }
    #endregion
    #region OnChallengeGunChange
    public static event DefaultVoid OnChallengeGunChange;
    public static void ChallengeGunChange ()
    {
        if ( OnChallengeGunChange != null )
            OnChallengeGunChange();
    }
    #endregion

    #region OnSpecialGunMissionUpdated
    public static event DefaultVoid OnSpecialGunMissionUpdated;
    public static void SpecialGunMissionUpdated()
    {
        if ( OnSpecialGunMissionUpdated != null )
            OnSpecialGunMissionUpdated();
    }
    #endregion

    #region 골든박스
    public static event DefaultVoid OnGoldBoxUpdate;
    public static void GoldBoxUpdate()
    {
        if(OnGoldBoxUpdate != null) OnGoldBoxUpdate();
    }
    #endregion

    #region 도전 합계 보상
    public static event DefaultVoid OnUpdateTotalReward;
    /// <summary>
    /// Raises OnUpdateTotalReward with no payload; subscribers read any totals from their own
    /// sources.
    /// </summary>
    public static void UpdateTotalReward()
    {
        if(OnUpdateTotalReward != null )
            OnUpdateTotalReward();
    }
    #endregion
}
