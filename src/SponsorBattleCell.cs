/*
 * Shows one sponsor challenge, numbered 1 to 5, for the current sponsor: its three gun slots,
 * difficulty, daily play count, lock state and reward box, plus buttons to page challenges,
 * refresh guns, start a battle or claim a reward. UpdateSponsorBattle is the entry point. It loads
 * the challenge from LocalUserData and builds the box, then _UpdateSponsor rebinds the refresh
 * button and redraws through _UpdateUI, which ends in _UpdateGun. Server actions send packets and,
 * on success, broadcast RadioStation.SponsorUpdate. The cell hears that broadcast while enabled
 * and redraws itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Singleton;

public class SponsorBattleCell : MonoBehaviour 
{
    # region Nested class
    /// <summary>
    /// 스폰서 배틀 랜덤 박스의 버튼 상태
    /// </summary>
    enum SponsorBattleButtonStatus
    {
        StartBattle,
        MoreChance,
    }
    /// <summary>
    /// 잠금 여부
    /// </summary>
    enum SponsorBattleLock
    {
        Lock,
        UnLock,
    }
    #endregion

    #region My property
    // Member 프로퍼티
    public uint SponsorIdx { get { return _sponsorInfo.sponsor_idx; } }
    #endregion

    #region Unity property
    /// <summary>
    /// Builds the reward box for the current challenge; _UpdateUI drives the animation of its
    /// LoadedBox.
    /// </summary>
    public PrefabGachaBoxMaker boxMaker;
    public GunIcon prefabGunIcon;
    public Transform[] pivotGunIcons;
    public ObjectSelector lockSelector;
    public ObjectSelector buttonSelector;
    public UILabel labelLock;
    public UILabel labelPlayCount;
    public DifficultyInfo difficultyInfo;
    public MafiaNewBuyButton buttonResetGun;
    public GrayScaleButton buttonBattleStart;
    public ObjectSelector battleStartLabelSelector ;
    public MafiaNewBuyButton buttonMoreChance;    
    public UIButton buttonPrev;
    public UIButton buttonNext;
    public MafiaUIGrade difficultyBack;
    public UILabel difficultyTitle;
    public GameObject objectRedDot;
    public SponsorBattleRoulette[]	roulette;
    public float	timeRouletteDelay = 0f;
    public UIPlaySound	rollSound;
    #endregion

    #region My variable
    // Private 변수
    MasterData.WASObject_SponsorInfo _sponsorInfo;
    /// <summary>
    /// Created once, on the first _UpdateGun, as three icons placed under pivotGunIcons and then
    /// reused for every redraw.
    /// </summary>
    GunIcon[]	_loadedGunIcon;
    SponsorGunSelectInfo _gunSelectInfo;
    /// <summary>
    /// Set in each _UpdateUI; it selects the lockSelector state and decides whether PlayRoulette
    /// may run.
    /// </summary>
    SponsorBattleLock _battleLockState;
    /// <summary>
    /// Kept between 1 and 5 by UpdateSponsorBattle; the prev and next buttons change it by one.
    /// </summary>
    uint _challengeID;
    bool _nowRoulette = false;
    #endregion

    #region Unity 이벤트

    void OnEnable()
    {
        // Two handlers hear gun level-ups. One refreshes a matching icon directly, and the other
        // redraws every slot when the gun belongs to this challenge.
        RadioStation.OnGunLevelUp += _UpdateGunLevelUp;
        RadioStation.OnSponsorUpdate += _UpdateSponsor;
        RadioStation.OnGunLevelUp += OnUpdateGunData;
        RadioStation.OnTutorialRefresh += _UpdateSponsor;
    }

    void OnDisable()
    {
        RadioStation.OnGunLevelUp -= _UpdateGunLevelUp;
        RadioStation.OnSponsorUpdate -= _UpdateSponsor;
        RadioStation.OnGunLevelUp -= OnUpdateGunData;
        RadioStation.OnTutorialRefresh -= _UpdateSponsor;
    }

    void _UpdateGunLevelUp(uint gunid)
    {
        if (_loadedGunIcon == null)
            return;
        if (_sponsorInfo == null)
            return;

        for(int i = 0; i < _loadedGunIcon.Length; ++i)
        {
            if (_loadedGunIcon[i].CurrentWASGunInfo != null &&
                _loadedGunIcon[i].CurrentWASGunInfo.gun_master_id == gunid)
            {
                _loadedGunIcon[i].UpdateGunIcon(Singleton<LocalUserData>.Instance.GetGunInfo(gunid));
            }
        }
    }

    void _UpdateSponsor(uint sponsorIdx)
    {
        // The stored challenge data is fetched again only for a matching sponsor index.
        // SponsorUpdate(0) from the count reset therefore redraws with cached challenge data,
        // although the redraw still reads fresh play counts from LocalUserData.
        if (_sponsorInfo != null && _sponsorInfo.sponsor_idx == sponsorIdx)
            _sponsorInfo = Singleton<LocalUserData>.Instance.GetSponsorInfoByChallengeID(_challengeID);
        _UpdateSponsor();
    }
    #endregion

    #region Unity UI 이벤트
    public void OnClickPrevBattle()
    {
        // At 1 this yields 0, which UpdateSponsorBattle clamps back to 1; the button is also
        // disabled when no neighbour exists.
        _challengeID--;
        UpdateSponsorBattle(_challengeID);
    }

    public void OnClickNextBattle()
    {
        _challengeID++;
        UpdateSponsorBattle(_challengeID);
    }
    #endregion

    #region My method
    public void UpdateSponsorBattle(uint challengeID)
    {
        // Out-of-range ids are clamped, so 7 becomes 5 and 0 becomes 1. The box index below is
        // zero-based, from 0 to 4.
        _challengeID = (uint)Mathf.Clamp((int)challengeID, 1, 5);
        _sponsorInfo = Singleton<LocalUserData>.Instance.GetSponsorInfoByChallengeID(_challengeID);

        boxMaker.Instance.CreateGachaBox(DefsBox.BoxType.SponsorBox, _challengeID - 1);

        _UpdateSponsor();
    }

    void _UpdateSponsor()
    {
        _InitButton();
        _UpdateUI();
    }

    void _InitButton()
    {
        buttonResetGun.SetCash(Singleton<GlobalValue>.Instance.sponsor_gun_refresh_gem);
        buttonResetGun.callBack = OnResetGunButton;
    }

    void OnUpdateGunData(uint gunID)
    {
        if (_sponsorInfo == null)
            return;

        if(_sponsorInfo.gun_master_id1 == gunID ||
           _sponsorInfo.gun_master_id2 == gunID ||
           _sponsorInfo.gun_master_id3 == gunID)
        {
            _UpdateGun();
        }
    }

    void _UpdateGun()
    {
        // Reads all three slots again so the difficulty display and the attack broadcast reflect
        // the latest gun data.
        MasterData.WAS_GunInfo info1 = Singleton<LocalUserData>.Instance.GetGunInfo(_sponsorInfo.gun_master_id1);
        MasterData.WAS_GunInfo info2 = Singleton<LocalUserData>.Instance.GetGunInfo(_sponsorInfo.gun_master_id2);
        MasterData.WAS_GunInfo info3 = Singleton<LocalUserData>.Instance.GetGunInfo(_sponsorInfo.gun_master_id3);

        difficultyInfo.UpdateDifficulty(_sponsorInfo.MasterData.AttScore, _sponsorInfo.MasterData.DefScore,
                                        info1, info2, info3);
        RadioStation.GunsATKUpdate(info1, info2, info3);

        if(_loadedGunIcon == null)
        {
            _loadedGunIcon = new GunIcon[3];
            for(int i = 0; i < _loadedGunIcon.Length; ++i)
            {
                _loadedGunIcon[i] = PluginUtil.Instantiate(prefabGunIcon, pivotGunIcons[i]);
            }
        }

        // A slot whose gun id is 0 hides its pivot, and with it the icon under it; only filled
        // slots hand their icon to the matching roulette. Every redraw hides the roulettes, and
        // _PlayRoulette shows them. The roulette and pivotGunIcons arrays each need at least three
        // entries.
        for (int i = 0; i < _loadedGunIcon.Length; ++i)
        {
            uint gunID = _sponsorInfo.GetGunID(i);
            if(gunID == 0)
                pivotGunIcons[i].gameObject.SetActive(false);
            else
            {
                pivotGunIcons[i].gameObject.SetActive(true);
                _loadedGunIcon[i].gameObject.SetActive(true);
                _loadedGunIcon[i].UpdateGunIcon(Singleton<LocalUserData>.Instance.GetGunInfo(gunID));

                roulette[i].SetGunIconObject (_loadedGunIcon[i].gameObject);
            }

            roulette[i].gameObject.SetActive (false);
        }
    }

    void _UpdateUI()
    {
        // With 5 plays a day and 2 used, the format receives 3 and 5.
        labelPlayCount.text = Localization.Format("CODE_VALUE_PER_MAXVALUE",
            Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day - Singleton<LocalUserData>.Instance.sponsor_reward_count,
            Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day);
        difficultyBack.SetGrade(_sponsorInfo.challenge_master_id - 1);
        difficultyTitle.text = Localization.Get(_sponsorInfo.MasterData.Difficulty);
        // Each paging button is enabled only when LocalUserData has a challenge next to this one.
        buttonPrev.isEnabled = Singleton<LocalUserData>.Instance.GetSponsorInfoByChallengeID(_challengeID - 1) != null;
        buttonNext.isEnabled = Singleton<LocalUserData>.Instance.GetSponsorInfoByChallengeID(_challengeID + 1) != null;

        // A locked challenge shows its unlock level, disables the start button and stops the box
        // animation.
        if (_sponsorInfo.IsLock)
        {
            _battleLockState = SponsorBattleLock.Lock;
            labelLock.text = Localization.Format("Label_Sponsor_Battle_Lock", _sponsorInfo.unlock_user_level);
            buttonBattleStart.isEnabled = false;
            battleStartLabelSelector.Select(0);
            buttonSelector.Select(0);
            objectRedDot.SetActive(false);

            boxMaker.Instance.LoadedBox.StopAnimation();
        }
        else
        {
            _battleLockState = SponsorBattleLock.UnLock;
            buttonBattleStart.isEnabled = true;
			battleStartLabelSelector.Select( 1 );
            // A pending reward lights the red dot and plays the box idle animation.
            if (_sponsorInfo.HasReward)
            {
                objectRedDot.SetActive(true);
                boxMaker.Instance.LoadedBox.PlayBoxIdle();
            }
            else
            {
                objectRedDot.SetActive(false);
                boxMaker.Instance.LoadedBox.StopAnimation();
            }            

            buttonSelector.Select(0);
            // Overrides the earlier true. Starting needs no unclaimed sponsor reward on the user
            // and a daily count below the limit.
            buttonBattleStart.isEnabled = !Singleton<LocalUserData>.Instance.HasSponsorReward() &&
                Singleton<LocalUserData>.Instance.sponsor_reward_count < Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day;

            // On all-gun days the refresh button is hidden and starting also needs IsGunReady. The
            // label follows IsGunReady even when the button is disabled for another reason. On
            // other days the refresh button is shown only while starting is possible.
            if(_sponsorInfo.IsAllGunDay)
            {
                buttonResetGun.gameObject.SetActive(false);
                if(buttonBattleStart.isEnabled)
                    buttonBattleStart.isEnabled = _sponsorInfo.IsGunReady;
                battleStartLabelSelector.Select(_sponsorInfo.IsGunReady ? 1 : 0);
            }
            else
            {
                buttonResetGun.gameObject.SetActive(buttonBattleStart.isEnabled);
            }
        }

        // Relies on enum order: Lock is 0 and UnLock is 1, so reordering SponsorBattleLock changes
        // the selector state.
        lockSelector.Select( (int)_battleLockState );


        _UpdateGun();
    }

    private void _OnClickGun(int gunIdx)
    {
        if (_CheckSponsorScheduleValid())
        {
            // The click index is zero-based, while the slot number sent with the selection is
            // one-based (index + 1).
            _gunSelectInfo = new SponsorGunSelectInfo(_sponsorInfo.sponsor_idx, (uint)(gunIdx + 1));

            // A filled slot opens that gun's info popup, and an empty slot opens the gun picker,
            // whose choice goes to OnSelectChangeGun.
            if(pivotGunIcons[gunIdx].gameObject.activeSelf)
            {
                PopupManager.Open<GunInfoPopup>(new GunInfoPopupData(_loadedGunIcon[gunIdx].GunMasterID, _gunSelectInfo));
            }
            else
            {
				PopupManager.Open<GunSelectPopup> (new GunSelectPopupData (GUN_SELECT_POPUP_TYPE.CHANGE_GUN_SPONSOR, _gunSelectInfo, OnSelectChangeGun)) ;
            }
        }
    }

    void OnSelectChangeGun(List<GunSelectInfo> selectList)
    {
		// Only the first picked gun is used. On success the loading indicator is hidden and the
		// sponsor broadcast triggers a redraw.
		_gunSelectInfo.WAS_SetGun(selectList[0].gun_master_id,
		()=>{
			Singleton<CEO>.Instance.ShowLoadingIndicator (false);
			RadioStation.SponsorUpdate (_sponsorInfo.sponsor_idx);
		});
    }

    public void OnClickGun1()
    {
        _OnClickGun(0);
    }
    public void OnClickGun2()
    {
        _OnClickGun(1);
    }
    public void OnClickGun3()
    {
        _OnClickGun(2);
    }

    bool _CheckSponsorScheduleValid()
    {
        // Gates the gun, refresh, start and reward actions. The callback it passes sends the
        // player back to the battle list.
        return Singleton<LocalUserData>.Instance.CurrentSponsor.CheckSponsorScheduleValid(
            () =>
            {
                Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.BattleList);
            }
            );
    }

    public void OnResetGunButton()
    {
        if (_CheckSponsorScheduleValid())
        {
            // Asks for confirmation with the refresh button's gem price before anything is sent;
            // confirming calls _SendRefreshGun.
            PopupManager.Open<InfoPopup>(InfoPopupData.MakeCurrencyUseInfo(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM,
                buttonResetGun.Price, Localization.Get("Label_Sponsor_Refresh_Gun_Desc"), Localization.Get("Label_Sponsor_Refresh_Gun_Title"),
                Localization.Get("Label_Sponsor_Refresh_Gun_Title"), _SendRefreshGun));
        }
    }

    void _SendRefreshGun()
    {
        WAS_REFRESH_SPONSOR_GUN wasPacket = new WAS_REFRESH_SPONSOR_GUN();
        wasPacket.reqData.sponsor_idx = _sponsorInfo.sponsor_idx;

        // On success the sponsor broadcast redraws the cell, a message is shown and the roulette
        // plays. The roulette redraws once more when it finishes.
        wasPacket.resWasDataSuccessFn += delegate(WASPacketBase _packet)
        {
            RadioStation.SponsorUpdate(_sponsorInfo.sponsor_idx);

            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Sponsor_Battle_Reset_Msg"), SimpleInfoPopupData.SimpleInfoType.Info);

            PlayRoulette();
        };

        wasPacket.Send();
    }

    /// <summary>
    /// Explains a disabled start button by checking the same conditions _UpdateUI uses, in order:
    /// lock, daily count used up, unclaimed reward. Any other cause, such as guns not ready, gets
    /// the generic message.
    /// </summary>
    public void OnStartBattleButtonDisable()
    {
        if (_sponsorInfo.IsLock)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Simple_Info_Msg_Sponsor_Lock", _sponsorInfo.unlock_user_level),
                SimpleInfoPopupData.SimpleInfoType.Warning);
        }
        else if (Singleton<LocalUserData>.Instance.sponsor_reward_count >= Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Sponsor_No_Count"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
        else if (Singleton<LocalUserData>.Instance.HasSponsorReward())
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Sponsor_Need_Get_Reward"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
        else
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Sponsor_Stop_Challege"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
    }

    public void OnStartBattleButton()
    {
        if (_CheckSponsorScheduleValid())
        {
            // Confirming opens the preloading popup, and its completion callback starts the
            // battle.
            InfoPopupData data = new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get("Label_Sponsor_Battle_Start_Desc"), _OpenPreloadingPage);            
            PopupManager.Open<InfoPopup>(data);
        }
    }

    void _OpenPreloadingPage()
    {
        PopupManager.Open<StoryPreLoadingPopup>(StoryPreLoadingPopup.StoryPreloadingType.Sponsor, delegate (PopupBase x)
        {
            _StartBattle();
        });
    }

    void _StartBattle()
    {
        // The sponsor battle user data is set up before the battle opens and the match request
        // goes out. The last-played record is saved afterwards.
        Singleton<LocalUserDataContainer>.Instance.InitSponsorBattleUser(Singleton<LocalUserData>.Instance, _sponsorInfo);

        Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVE_Sponsor, _sponsorInfo);

        Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();

        _SaveSponsorData();
    }

    void _SaveSponsorData()
    {
        // Keeps one last-played entry per gun company under the key SponsorLastPlay. Saved data of
        // A at challenge 2, while company B plays challenge 3, becomes A at 2 and B at 3. Playing
        // A at 4 instead updates that entry in place.
        SponsorLastPlayData[] _datas = GameDataManager.LoadGameData<SponsorLastPlayData[]>("SponsorLastPlay");
        if (_datas == null)
        {
            _datas = new SponsorLastPlayData[1];
            _datas[0] = new SponsorLastPlayData();
            _datas[0].companyID = Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id;
            _datas[0].challengeID = _challengeID;
        }
        else
        {
            SponsorLastPlayData findData = null;
            for(int i = 0; i < _datas.Length; ++i)
            {
                if(_datas[i].companyID == Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id)
                {
                    _datas[i].challengeID = _challengeID;
                    findData = _datas[i];
                    break;
                }
            }

            if(findData == null)
            {
                List<SponsorLastPlayData> newDatas = new List<SponsorLastPlayData>(_datas);
                findData = new SponsorLastPlayData();
                findData.companyID = Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id;
                findData.challengeID = _challengeID;

                newDatas.Add(findData);

                _datas = newDatas.ToArray();
            }            
        }

        GameDataManager.SaveGameData("SponsorLastPlay", _datas);
    }

    public void OnClickRewardBox()
    {
        // A claimable reward is collected; otherwise the box contents are previewed.
        if (_sponsorInfo.HasReward)
        {
            _OnGetReward();
        }
        else
        {
            DefsBox.SponsorBoxObject boxObject = new DefsBox.SponsorBoxObject(_sponsorInfo.challenge_master_id, _sponsorInfo.MasterData.RewardID);
            PopupManager.Open<BoxInfoPopup>(boxObject);
        }
    }

    void _OnGetReward()
    {
        if(_CheckSponsorScheduleValid())
        {
            WAS_GET_CHALLENGE_REWARD packet = new WAS_GET_CHALLENGE_REWARD();
            packet.reqData.sponsor_idx = _sponsorInfo.sponsor_idx;

            // Only the sponsor_challenge_rewards field is parsed into rewards. The rewards are
            // saved, shown in the gacha popup for this challenge's box, and the add-on tutorial
            // starts unless it is already clear. Every field, handled or not, returns Success.
            packet.resReadWasCustomDataFn += delegate (LitJson.JsonReader _reader, string _str)
            {
                if (_str == "sponsor_challenge_rewards")
                {
                    Singleton<CEO>.Instance.ShowLoadingIndicator(false);
                    MasterData.BaseReward[] rewards = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);

                    SLUD.SaveNewRewardData(rewards);
                    GachaPopup.ShowGachaPopup(rewards, DefsBox.BoxType.SponsorBox, _sponsorInfo.challenge_master_id - 1);
                    if (Singleton<TutorialManager>.Instance.GetState(TutorialID.ADDON) != TutorialState.CLEAR)
                    {
                        // 튜토리얼 보상 수령 이후 스폰서 전투 끝까지 마침 -> 애드온 튜토리얼 시작
                        Singleton<TutorialManager>.Instance.Show(TutorialID.ADDON);
                    }
                }
                return WasDataResult.Success;
            };

            packet.resWasDataSuccessFn += delegate (WASPacketBase _packet)
            {
                RadioStation.SponsorUpdate(_sponsorInfo.sponsor_idx);
            };

            packet.Send();
        }        
    }

    public void OnMoreChanceButton()
    {        
        _SendResetCount();
    }

    void _SendResetCount()
    {
        // Sent without the schedule check. Its broadcast uses index 0, so the redraw keeps the
        // cached challenge data.
        WAS_RESET_SPONSOR_REWARD_COUNT packet = new WAS_RESET_SPONSOR_REWARD_COUNT();      

        packet.resWasDataSuccessFn += delegate (WASPacketBase _packet)
        {
            Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            RadioStation.SponsorUpdate(0);
        };
        packet.Send();
    }

    IEnumerator _PlayRoulette()
    {
        // Locks paging, starting and refreshing, then waits one frame before the sound and spin
        // begin.
        _nowRoulette = true;
        buttonPrev.isEnabled = false;
        buttonNext.isEnabled = false;
        buttonBattleStart.isEnabled = false;
        buttonResetGun.IsEnabled = false;
        yield return null;

        rollSound.Play ();

        // Each roulette starts timeRouletteDelay after the previous one, and the loop also waits
        // after the last one. With three roulettes and a delay of 0.2, the loop takes 0.6 s.
        for ( int i=0;i<roulette.Length;++i ) {
            roulette[i].gameObject.SetActive( true );
            roulette[i].PlayRoulette();
            yield return new WaitForSeconds( timeRouletteDelay );
        }

        // Waits for the last roulette's timeEnd plus timeRoll, so the array needs at least one
        // entry. The redraw after this restores the paging and start buttons from current data and
        // hides the roulettes again.
        yield return new WaitForSeconds( roulette[roulette.Length-1].timeEnd + roulette[roulette.Length-1].timeRoll );

        buttonResetGun.IsEnabled = true;
        _UpdateSponsor();
        _nowRoulette = false;
    }
    #endregion

    #region public method
    [ContextMenu("PlayRoulette")]
    public void PlayRoulette()
    {
        // The roulette runs only on an unlocked challenge.
        if(_battleLockState == SponsorBattleLock.UnLock)
            StartCoroutine( _PlayRoulette() );
    }
    #endregion
}
