/*
 * Shows the end-of-battle result popup. On open it reads the battle type from the current battle
 * scene manager and builds a list of buttons for that type. It then loads the victory or defeat
 * background and result prefab from the master result table and passes the result to the spawned
 * result UI. That UI later calls EndResult, and only then are the buttons placed in the grid.
 * Button handlers close the popup and leave the battle toward a zone chosen from the battle type,
 * the win state and the tutorial state. With no result data, the popup returns to the lobby after
 * five seconds.
 */
using MafiaPacket;
using MasterData;
using Singleton;
using System.Collections.Generic;
using UnityEngine;

public class GameResultPopup : PopupBase
{
    public GridBase buttonGrid;
    public UITexture background;

    public ButtonBase confirmButtonPrefab;
    /// <summary>
    /// EndResult removes every button built from this prefab during a tutorial, so this prefab
    /// choice also decides which buttons a tutorial hides.
    /// </summary>
    public ButtonBase retryButtonPrefab;

    /// <summary>
    /// Kept after open because OnBattleDetail reads the battle histories and win state from it
    /// later.
    /// </summary>
    GameResultPopupData _curData;

    /// <summary>
    /// Filled by _InitResult and turned into grid cells only when EndResult runs.
    /// </summary>
    List<ButtonGridCellData> _buttonCellDatas = new List<ButtonGridCellData>();
    /// <summary>
    /// Overwritten in _InitResult with the live battle type; the button handlers read it to choose
    /// where to go next.
    /// </summary>
    BattleType _mode = BattleType.PVP_User;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        // The `as` cast gives null for missing or wrong-typed data, and _InitResult treats that as
        // having no result.
        _curData = data as GameResultPopupData;
        
        // Runs before base.OnOpenEnter, so the background and result UI already exist when the
        // base open logic runs.
        _InitResult(_curData);

        base.OnOpenEnter(data, callback);
    }

    public override void OnOpenEnd()
    {
        // base.OnOpenEnd is not called here, so resetting the time scale is the only work done
        // when opening ends.
        Singleton<TimeManager>.Instance.ResetTimeScale();
    }

    private void _InitResult(GameResultPopupData result)
    {
        if (result == null)
        {
            // Nothing is built without a result; the coroutine quits to the lobby after 5 seconds.
            StartCoroutine(delayedQuit(5f));
            return;
        }

        GameResultBaseUI v;

        // The battle type comes from the active battle scene manager, not from the popup data.
        _mode = Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleType;

        // Chooses the buttons. For example, a PVE_Story loss gives one play-again button that
        // calls OnPlayAgain, and a PVE_Story win gives one OK button.
        switch (_mode)
        {
            case BattleType.PVP_FamilyBattle:
                _buttonCellDatas.Add(new ButtonGridCellData(confirmButtonPrefab, Localization.Get("LABEL_FAMILY"), OnOK));
                break;
            case BattleType.PVE_Story:
            case BattleType.PVE_Sponsor:
                if (result.battleResult.IsWin)
                {
                    _buttonCellDatas.Add(new ButtonGridCellData(confirmButtonPrefab, Localization.Get("LABEL_OK"), OnOK));
                }
                else
                {
                    _buttonCellDatas.Add(new ButtonGridCellData(retryButtonPrefab, Localization.Get("Label_PlayAgain"), OnPlayAgain));
                }
                break;
            case BattleType.PVP_Challenge:
                // Battle detail is built from the retry prefab, so EndResult removes it during a
                // tutorial. The second button below shows the play-again label but calls OnOK,
                // which goes to ChallengeMode.
                _buttonCellDatas.Add(new ButtonGridCellData(retryButtonPrefab, Localization.Get("Label_Battledetail"), OnBattleDetail));
                _buttonCellDatas.Add(new ButtonGridCellData(confirmButtonPrefab, Localization.Get("Label_PlayAgain"), OnOK));
                break;
            // Every other type, including PVP_User and PVP_AI, gets a lobby button and a
            // play-again button.
            default:
                _buttonCellDatas.Add(new ButtonGridCellData(confirmButtonPrefab, Localization.Get("LABEL_LOBBY"), OnOK));
                _buttonCellDatas.Add(new ButtonGridCellData(retryButtonPrefab, Localization.Get("Label_PlayAgain"), OnPlayAgain));
                break;
        }

        // Chooses the result art. The listed types use the master row keyed by their own battle
        // type; all other types use row 1 and also run the package popup check.
        switch (_mode)
        {
            case BattleType.PVP_FamilyBattle:
            case BattleType.PVP_Friendlybattle:
            case BattleType.PVE_Story:
            case BattleType.Normal_AI:
            case BattleType.PVP_Challenge:
            case BattleType.PVE_Sponsor:
                // The enum value cast to uint is used as the master table key.
                MasterGameResult sgr = MasterTable.Instance.GetMasterGameResult((uint)_mode);
				if (result.battleResult.IsWin)
				{
					background.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(sgr.TextureAssetBundleName, sgr.VictoryTexture, LoadedAssetType.BattleLobby);
					GameObject objectPrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(sgr.PrefabAssetBundleName, sgr.VictoryUI, LoadedAssetType.BattleLobby);
					// The result prefab is spawned under this popup's transform.
					GameObject gameResultInstantiate = PluginUtil.Instantiate(objectPrefab, transform);
					v = gameResultInstantiate.GetComponent<GameResultBaseUI>();
				}
				else
				{
					background.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(sgr.TextureAssetBundleName, sgr.DefeatTexture, LoadedAssetType.BattleLobby);
					GameObject objectPrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(sgr.PrefabAssetBundleName, sgr.DefeatUI, LoadedAssetType.BattleLobby);
					GameObject gameResultInstantiate = PluginUtil.Instantiate(objectPrefab, transform);
					v = gameResultInstantiate.GetComponent<GameResultBaseUI>();
				}
                break;
            default:
                // Types without their own row share master row 1.
                MasterGameResult mgr = MasterTable.Instance.GetMasterGameResult(1);
				if (result.battleResult.IsWin)
				{
					background.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(mgr.TextureAssetBundleName, mgr.VictoryTexture, LoadedAssetType.BattleLobby);
					GameObject objectPrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(mgr.PrefabAssetBundleName, mgr.VictoryUI, LoadedAssetType.BattleLobby);
					GameObject gameResultInstantiate = PluginUtil.Instantiate(objectPrefab, transform);
					v = gameResultInstantiate.GetComponent<GameResultBaseUI>();
				}
				else
				{
					background.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(mgr.TextureAssetBundleName, mgr.DefeatTexture, LoadedAssetType.BattleLobby);
					GameObject objectPrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(mgr.PrefabAssetBundleName, mgr.DefeatUI, LoadedAssetType.BattleLobby);
					GameObject gameResultInstantiate = PluginUtil.Instantiate(objectPrefab, transform);
					v = gameResultInstantiate.GetComponent<GameResultBaseUI>();
				}
                
                // The package popup check runs only for battle types in this default branch.
                _CheckPopupPackage(result.battleResult.IsWin);
                break;
        }

        // Every switch branch assigns v. The result UI's panel, including inactive children, is
        // layered over this popup's panel so it draws on top.
        UIPanel panel = v.GetComponentInChildren<UIPanel>(true);
        if (panel != null)
        {
            panel.SetLayerOver(this.panel);
        }

        if (null != v)
        {
            v.UpdateUI(result, _mode);
            // Through this callback the result UI decides when the buttons appear.
            v.endResult = EndResult;
        }

        // The review condition is counted only for PVP_User and PVP_AI battles.
        if (_mode == BattleType.PVP_User || _mode == BattleType.PVP_AI)
        {
            RadioStation.CalcReviewCondition(result.battleResult.IsWin);
        }
    }

    /// <summary>
    /// Tries a chain of cash-shop package popups and stops at the first one CheckCashShopPopup
    /// reports as shown. A win tries total wins, then a gun offer on a sponsor turn, then win
    /// streak. A loss tries a gun offer on a sponsor turn, then lose streak.
    /// </summary>
    private void _CheckPopupPackage(bool win)
    {
        bool isPopupped = false;
        if (win)
        {
            isPopupped = Singleton<CashShopManager>.Instance.CheckCashShopPopup(DefsShop.PackagePopupCondition.TotalWin, Singleton<LocalUserData>.Instance.user_win);
            if (isPopupped)
                return;
        }

        // 스폰서 빈도 조절
        uint playCount = (Singleton<LocalUserData>.Instance.user_lose + Singleton<LocalUserData>.Instance.user_win);
        // This is a sponsor turn when total games is a multiple of package_sponsor_play_count. For
        // example, with a count of 5, 7 wins and 3 losses give 10 % 5 = 0, which qualifies.
        uint sponsorCount = playCount % Singleton<GlobalValue>.Instance.package_sponsor_play_count;
        bool isSponsorPopup = false;
        // Random.Range(0, 100) returns 0 to 99, so a ratio of 30 passes for 31 of the 100 values,
        // and a ratio of 99 or more always passes.
        if (sponsorCount == 0 && UnityEngine.Random.Range(0, 100) <= Singleton<GlobalValue>.Instance.package_sponsor_popup_ratio)
            isSponsorPopup = true;

        if (win)
        {
            // isPopupped is false here, because a shown total-wins popup already returned.
            if (!isPopupped && isSponsorPopup)
            {
                // [StartUpWin] 전투를 승리하고 가지고 있는 무기중 하나의 무기로 게임시작 추천팝업 발동
                uint gunID = UnityEngine.Random.Range(0, 2) == 0 ? Singleton<LocalUserData>.Instance.gun_master_id1 : Singleton<LocalUserData>.Instance.gun_master_id2;
                // Random.Range(0, 2) returns 0 or 1, so each of the player's two gun ids is picked
                // half the time.
                isPopupped = Singleton<CashShopManager>.Instance.CheckCashShopPopup(DefsShop.PackagePopupCondition.CheckGun, gunID);
            }

            if (!isPopupped)
            {
                Singleton<CashShopManager>.Instance.CheckCashShopPopup(DefsShop.PackagePopupCondition.WinStreak, Singleton<LocalUserData>.Instance.user_win_streak);
            }
        }
        else
        {
            if (isSponsorPopup)
            {
                uint gunID = 0;
                // A roll within package_sponsor_lose_my_ratio offers one of the player's own guns;
                // otherwise one of the enemy's guns is offered.
                if (UnityEngine.Random.Range(0, 100) <= Singleton<GlobalValue>.Instance.package_sponsor_lose_my_ratio)
                {
                    // [LoseGunUp] 전투를 패배하고 가지고 있는 무기중 하나의 무기로 게임시작 추천팝업 발동
                    gunID = UnityEngine.Random.Range(0, 2) == 0 ? Singleton<LocalUserData>.Instance.gun_master_id1 : Singleton<LocalUserData>.Instance.gun_master_id2;
                }
                else
                {
                    gunID = UnityEngine.Random.Range(0, 2) == 0 ? Singleton<EnemyUserData>.Instance.gun_master_id1 : Singleton<EnemyUserData>.Instance.gun_master_id2;
                }

                isPopupped = Singleton<CashShopManager>.Instance.CheckCashShopPopup(DefsShop.PackagePopupCondition.CheckGun, gunID);
            }

            if (!isPopupped)
            {
                // The lose-streak popup is tried only when no gun offer was shown.
                Singleton<CashShopManager>.Instance.CheckCashShopPopup(DefsShop.PackagePopupCondition.LoseStreak, Singleton<LocalUserData>.Instance.user_lose_streak);
            }
        }
    }

    /// <summary>
    /// Called by the result UI. The grid is cleared before cells are added, so calling it again
    /// does not duplicate buttons.
    /// </summary>
    public void EndResult()
    {
        if (Singleton<TutorialManager>.Instance.isPlaying)// 튜토리얼중에는 다시하기버튼 제거
        {
            // Buttons are matched by prefab reference, not by label or handler.
            _buttonCellDatas.RemoveAll(x => x.buttonPrefab == retryButtonPrefab);
        }
        buttonGrid.ClearChilds();
        buttonGrid.AddCells(_buttonCellDatas.ToArray());
    }

    /// <summary>
    /// Clears autoCloseLoadingPage for every route. Table battle turns it back on and loads the
    /// lobby scenes itself instead of going through _Quit.
    /// </summary>
    public void OnPlayAgain()
    {
        Singleton<mfSceneManager>.Instance.autoCloseLoadingPage = false;

        if (_mode == BattleType.PVE_Story)
        {
            Close();
            _Quit(GAME_ZONE_TYPE.Story);
        }
        else if (_mode == BattleType.PVE_Sponsor)
        {
            // The sponsor route goes to sponsor battle ready while the current sponsor can be
            // entered, and to the battle list otherwise.
            if (Singleton<LocalUserData>.Instance.CurrentSponsor.IsEnterable)
                _Quit(GAME_ZONE_TYPE.SponsorBattleReady);
            else
                _Quit(GAME_ZONE_TYPE.BattleList);
        }
        else if (_mode == BattleType.PVE_TableBattle)
        {
            Singleton<mfSceneManager>.Instance.autoCloseLoadingPage = true;
            Singleton<CEO>.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
            Close();
        }
        else
        {
            _Quit(GAME_ZONE_TYPE.PVPBattleReady);
        }
    }

    System.Collections.IEnumerator delayedQuit(float time)
    {
        yield return new WaitForSeconds(time);
        // This is the fallback used when the popup opened without result data.
        _Quit(GAME_ZONE_TYPE.Lobby);
    }

    public void OnOK()
    {
        // Sponsor keeps the current autoCloseLoadingPage value; challenge and family battles clear
        // it before leaving.
        switch (_mode)
        {
            case BattleType.PVE_Sponsor:
                if (Singleton<LocalUserData>.Instance.CurrentSponsor.IsEnterable)
                    _Quit(GAME_ZONE_TYPE.SponsorBattleReady);
                else
                    _Quit(GAME_ZONE_TYPE.BattleList);
                break;
            case BattleType.PVP_Challenge:
                Singleton<mfSceneManager>.Instance.autoCloseLoadingPage = false;
                _Quit(GAME_ZONE_TYPE.ChallengeMode);
                break;
            case BattleType.PVP_FamilyBattle:
                Singleton<mfSceneManager>.Instance.autoCloseLoadingPage = false;
                _Quit(GAME_ZONE_TYPE.Family);
                break;
            default:
                if (Singleton<TutorialManager>.Instance.isPlaying)
                {
                    TutorialID tutorialID = Singleton<TutorialManager>.Instance.PlayingTutorialID;
                    // During the BATTLE_03 or BATTLE_04 tutorial, OK leads to PVP battle ready
                    // instead of the lobby.
                    if (tutorialID == TutorialID.BATTLE_03 || tutorialID == TutorialID.BATTLE_04)
                    {
                        _Quit(GAME_ZONE_TYPE.PVPBattleReady);
                    }
                    else
                    {
                        _Quit(GAME_ZONE_TYPE.Lobby);
                    }
                }
                else
                {
                    _Quit(GAME_ZONE_TYPE.Lobby);
                }
                break;
        }
    }

    public void OnBattleDetail()
    {
        // The history popup opens only when histories were supplied, and it receives the mode and
        // win state with them.
        if (_curData.battleHistories != null)
        {
            BattleHistoryPopupData data = new BattleHistoryPopupData(_mode, _curData.battleResult.IsWin, _curData.battleHistories);
            PopupManager.Open<BattleHistoryPopup>(data);
        }
    }

    /// <summary>
    /// Closes this popup, then asks the current battle scene manager to exit toward the given zone.
    /// </summary>
    void _Quit(GAME_ZONE_TYPE zone)
    {
        Close();

        _ExitGame(zone);
    }
    private void _ExitGame(GAME_ZONE_TYPE zone)
    {
        Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(zone);
    }
}
