/*
 * Lets the player pick up to three members for one job slot, shows the projected gold and the
 * bingo lines they would fill, and starts the job on the server. The slot id arrives as
 * JobMemberSelectPopupData. OnOpenEnter looks up the job, builds the slot cards once, resets the
 * selection and snaps the bingo board to its hidden position. Picking a member in the grid toggles
 * it in _selectedMemberList, and _UpdateSelectedMember then redraws slot cards, upgrade buttons,
 * bingo board, reward text and the start button from that list. After a member level-up, the grid
 * is refreshed and the same members are selected again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MAFIA;
using MAFIA.Member;
using MafiaDebug;
using UnityEngine;
using Debug = MafiaDebug.Debug;

/// <summary>
/// Open data for this popup; job_slot_master_id selects the job and is sent back when the job
/// starts.
/// </summary>
public class JobMemberSelectPopupData
{
    public uint job_slot_master_id;
}

public class JobMemberSelectPopup : PopupBase
{
    public MemberListGrid memberGrid;
    public UIButton[] buttonSelectedMember;
    public MafiaNewBuyButton[] upgradeMemberButtons;
    public MemberCardJobSelect prefabMemberCard;
    public UIButton startJobButton;
    public UILabel labelJobTime;
    public UITexture jobTexture;
    public UILabel labelJobName;
    public UILabel rewardCardAmount;
    public UILabel rewardGoldAmount;
    public UILabel rewardGoldMax;

    public GameObject bingoBoardPivot;
    public BingoBoard bingoBoard;

    /// <summary>
    /// Local position the board slides back to when shown, captured in Awake from the scene layout.
    /// </summary>
    private Vector3 _bingoBoardPosition; 

    private bool _showBingoBoard;
    private JobMemberSelectPopupData _popupData;
    private MasterData.WASObject_JobInfo _currentJob;
    /// <summary>
    /// Members in the order they were picked; index i matches slot card i, upgrade button i and
    /// member id i+1 in the start request.
    /// </summary>
    private List<MasterData.Member> _selectedMemberList = new List<MasterData.Member>();
    /// <summary>
    /// One card per selected-member button, created on the first open and reused on later opens.
    /// </summary>
    private MemberCardJobSelect[] loadedMemberCard;

    protected override void Awake()
    {
        _bingoBoardPosition = bingoBoardPivot.transform.localPosition;
        base.Awake();
    }

    public override void OnOpenEnter(object data, Action callback)
    {
        // data must be a JobMemberSelectPopupData; any other type leaves _popupData null, and the
        // next line then throws.
        _popupData = data as JobMemberSelectPopupData;
        _currentJob = Singleton<LocalUserData>.Instance.GetJobInfo(_popupData.job_slot_master_id);

        // Cards are created before _InitPopup, which clears them.
        _LoadResource();
        _InitPopup();
        bingoBoard.Init(Singleton<LocalUserData>.Instance.bingo);

        // Removed again in OnCloseEnd, so bingo updates reach this popup only while it is open.
        RadioStation.OnUpdateBingo += _UpdateCheckCollableBingo;

        // Forced, so on each open the board jumps to its hidden position without a tween.
        _ShowBingoBoard(false, true);

        base.OnOpenEnter(data, callback);
    }

    public override void OnCloseEnd()
    {
        RadioStation.OnUpdateBingo -= _UpdateCheckCollableBingo;
    }

    private void _InitPopup()
    {
        // The selection starts empty on every open, even though the popup and its cards are
        // reused.
        _selectedMemberList.Clear();

        this.memberGrid.sortType = MemberListSort.GoldPerHour;

        int i = 0;
        for (int length = this.upgradeMemberButtons.Length; i < length; i++)
        {
            this._InitUpgradeButton(i);
        }

        // The cards are cleared before the job check, so they are blank even when the job is
        // missing.
        for (int j = 0; j < loadedMemberCard.Length; j++)
        {
            loadedMemberCard[j].Init(null);
        }

        if (this._currentJob == null)
        {
            Debug.LogError("JobMemberSelectPopup Invalid JobInfo");
            return;
        }

        // job_time_min / 60f is the job length in hours; the same hour value is set as timeWeight
        // on the slot cards.
        this.memberGrid.UpdateCell(this._currentJob.job_time_min / 60f, base.gameObject);
        this.labelJobTime.text = ReadyJob.MinToString(this._currentJob.job_time_min);
        MasterData.MasterJobBackground masterJobBackgroundInfo = MasterTable.Instance.GetMasterJobBackgroundInfo(this._currentJob.job_background_master_id);
        if (masterJobBackgroundInfo != null)
        {
            this.labelJobName.text = masterJobBackgroundInfo.LocalJobTitle;
            this.jobTexture.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(masterJobBackgroundInfo.Art_AssetBundleName, masterJobBackgroundInfo.Art, LoadedAssetType.Shared);
        }
        // Nothing is selected yet, so the job cannot start and the reward shows 0 against the cap.
        this.startJobButton.isEnabled = false;
        this.rewardCardAmount.text = "x 1";
        this.rewardGoldAmount.text = "0";
        rewardGoldMax.text = string.Format("/{0}", _currentJob.job_reward_gold_max.ToString("N0"));
    }

    private void _LoadResource()
    {
        // Runs once per popup instance. The click handlers are bound to fixed slots 0 to 2, so at
        // least three buttons are required.
        if (loadedMemberCard == null)
        {
            loadedMemberCard = new MemberCardJobSelect[this.buttonSelectedMember.Length];

            for (int i = 0; i < this.buttonSelectedMember.Length; i++)
            {
                this.loadedMemberCard[i] = PluginUtil.Instantiate<MemberCardJobSelect>(prefabMemberCard, this.buttonSelectedMember[i].transform);
            }

            // Existing handlers are cleared first, so each button calls RemoveSelectedMember
            // exactly once per click.
            this.buttonSelectedMember[0].onClick.Clear();
            this.buttonSelectedMember[1].onClick.Clear();
            this.buttonSelectedMember[2].onClick.Clear();
            this.buttonSelectedMember[0].onClick.Add(new EventDelegate(delegate ()
            {
                this.RemoveSelectedMember(0);
            }));
            this.buttonSelectedMember[1].onClick.Add(new EventDelegate(delegate ()
            {
                this.RemoveSelectedMember(1);
            }));
            this.buttonSelectedMember[2].onClick.Add(new EventDelegate(delegate ()
            {
                this.RemoveSelectedMember(2);
            }));

            this._UpdateSelectedMember();
        }
    }

    /// <summary>
    /// Toggles by member_master_id. A member already in the list is removed, and any other member
    /// is appended at the end, so removing an earlier pick shifts later picks down one slot.
    /// </summary>
    public void OnMemberSelected(object member)
    {
        MasterData.Member selectedMember = member as MasterData.Member;
        if (selectedMember == null)
        {
            return;
        }
        MasterData.Member existingMember = this._selectedMemberList.Find((MasterData.Member x) => x.member_master_id == selectedMember.member_master_id);
        if (existingMember == null)
        {
            this._selectedMemberList.Add(selectedMember);
        }
        else
        {
            this._selectedMemberList.Remove(existingMember);
        }
        this._UpdateSelectedMember();
    }

    private void _UpdateSelectedMember()
    {
        for (int i = 0; i < this.buttonSelectedMember.Length; i++)
        {
            // Slots past the selection count are emptied and their upgrade buttons hidden.
            if (this._selectedMemberList.Count <= i)
            {
                this.upgradeMemberButtons[i].gameObject.SetActive(false);
                loadedMemberCard[i].Init(null);
            }
            else
            {
                this.loadedMemberCard[i].timeWeight = this._currentJob.job_time_min / 60f;
                this.loadedMemberCard[i].Init(this._selectedMemberList[i]);
                this._ShowUpgradeButton(i, this._selectedMemberList[i]);
            }
        }
        // The grid allows more picks only while fewer than three members are selected.
        this.memberGrid.SetAvailableSelect(this._selectedMemberList.Count < 3);
        bingoBoard.ApplyCollectableBingo(_selectedMemberList, 1);

        _CheckJobReward();
        startJobButton.isEnabled = _selectedMemberList.Count > 0 ? true : false;
    }

    /// <summary>
    /// Sums each member's gold for one run. GoldPerHour divided by runs per hour equals GoldPerHour
    /// times the job minutes over 60. Example: a 30 minute job gives 2 runs per hour, so members at
    /// 200 and 90 gold per hour yield 100 + 45 = 145. The sum is truncated to uint.
    /// </summary>
    private uint _GetRewardAmount()
    {
        var ret = 0f;
        var jobsPerHour = 60f / _currentJob.job_time_min;
        var size = _selectedMemberList.Count;
        for (int i = 0; i < size; ++i)
        {
            ret += _selectedMemberList[i].GoldPerHour / (jobsPerHour);
        }
        return (uint) ret;
    }

    /// <summary>
    /// An empty selection never sends a request. A missing second or third member is sent as id 0.
    /// </summary>
    public void OnStartJob()
    {
        if (_selectedMemberList.Count == 0)
        {
            return;
        }
        WAS_START_JOB start_job = new WAS_START_JOB();
        start_job.reqData.job_slot_master_id = _popupData.job_slot_master_id;
        start_job.reqData.member_master_id1 = _selectedMemberList[0].member_master_id;
        start_job.reqData.member_master_id2 = ((_selectedMemberList.Count < 2) ? 0u : _selectedMemberList[1].member_master_id);
        start_job.reqData.member_master_id3 = ((_selectedMemberList.Count < 3) ? 0u : _selectedMemberList[2].member_master_id);

        start_job.resWasDataSuccessFn += delegate
        {
            // Hides the loading indicator and closes this popup once the job has started.
            Singleton<CEO>.Instance.ShowLoadingIndicator(false, null);
            Close();
        };
        start_job.Send();
    }

    private void _CheckJobReward()
    {
        if (_selectedMemberList.Count == 0)
        {
            this.rewardGoldAmount.text = "0";
            return;
        }

        // The estimate is capped at job_reward_gold_max and shown with thousands separators; the
        // cap itself is shown in rewardGoldMax.
        this.rewardGoldAmount.text = Mathf.Min(this._currentJob.job_reward_gold_max, _GetRewardAmount()).ToString("N0");
    }

    public void SortMember()
    {
    }

    public void ShowBingoBoard()
    {
        _ShowBingoBoard(!_showBingoBoard, false);
    }

    public void CloseBingoBoard()
    {
        _ShowBingoBoard(false, false);
    }

    /// <summary>
    /// Records the new state, then either slides the board or, when force is true, sets its
    /// position at once. The hidden x is fixed at -465, and the shown position is the one captured
    /// in Awake.
    /// </summary>
    private void _ShowBingoBoard(bool show, bool force)
    {
        _showBingoBoard = show;

        if (force == false)
        {
            // useEstimatedTime runs the tween in real time, regardless of Time.timeScale.
            Hashtable targetTweenData = new Hashtable
                                        {
                                            { "ease", LeanTweenType.easeOutQuad },
                                            { "useEstimatedTime", true },
                                        };
            // Cancelling first keeps a quick second toggle from running alongside a tween that is
            // still in progress.
            LeanTween.cancel(bingoBoardPivot.gameObject);

            if (show)
            {
                LeanTween.moveLocalX(bingoBoardPivot.gameObject, _bingoBoardPosition.x, 0.2f, targetTweenData);
                // Bingo marks on grid cells follow the board: they are set when it slides in and
                // cleared when it slides out. The forced path leaves them unchanged.
                this._CheckCollableBingos(true);
            }
            else
            {
                LeanTween.moveLocalX(bingoBoardPivot.gameObject, -465, 0.2f, targetTweenData);
                this._CheckCollableBingos(false);
            }
        }
        else
        {
            if (show)
                bingoBoardPivot.transform.localPosition = _bingoBoardPosition;
            else
                bingoBoardPivot.transform.localPosition = new Vector3(-465, _bingoBoardPosition.y, 0);
        }
    }

    /// <summary>
    /// Bingo updates are handled only while the board is shown; the selection is then redrawn so
    /// the board reflects the selected members again.
    /// </summary>
    private void _UpdateCheckCollableBingo()
    {
        if (_showBingoBoard)
        {
            this._CheckCollableBingos(true);
            _UpdateSelectedMember();
        }
    }

    private void _InitUpgradeButton(int index)
    {
        if (index >= upgradeMemberButtons.Length)
            return;

        // The lambda captures this call's index parameter, so each button levels up its own slot.
        upgradeMemberButtons[index].callBack = () => { SendLevelUpMember(index); };
        upgradeMemberButtons[index].gameObject.SetActive(false);
    }

    private void _ShowUpgradeButton(int index, MasterData.Member member)
    {
        if (index >= upgradeMemberButtons.Length)
            return;

        // Members at max level get no upgrade button.
        if (member.IsMaxLevel)
        {
            upgradeMemberButtons[index].gameObject.SetActive(false);
            return;
        }

        upgradeMemberButtons[index].gameObject.SetActive(true);
        upgradeMemberButtons[index].SetDirtyMoney(member.LevelUpPrice);

        // Otherwise the button shows LevelUpPrice and is enabled only outside the tutorial and
        // when member_count has reached member_max_count.
        if ((!Singleton<TutorialManager>.Instance.isPlaying) && member.member_count >= member.member_max_count)
        {
            upgradeMemberButtons[index].IsEnabled = true;
        }
        else
        {
            upgradeMemberButtons[index].IsEnabled = false;
        }
    }

    /// <summary>
    /// Refreshes after a level-up: redraws the grid, lets each selected member resync its data,
    /// marks their cells selected again, then redraws the slots.
    /// </summary>
    private void _UpdateUI()
    {
        memberGrid.UpdateCell(this._currentJob.job_time_min/60f, gameObject);

        var size = _selectedMemberList.Count;
        for (int i = 0; i < size; ++i)
        {
            _selectedMemberList[i].SyncInfo();
        }

        ResetSelectedMember();
        _UpdateSelectedMember();
    }

    private void _CheckCollableBingos(bool check)
    {
        if (check)
        {
            var collableBingos = bingoBoard.GetCollectableBingos();
            var size = this.memberGrid.cellList.Count;
            for (int i = 0; i < size; ++i)
            {
                var cell = this.memberGrid.cellList[i] as MemberListGridCell;
                cell.CheckCollectableBingos(collableBingos);
            }
        }
        else
        {
            var size = this.memberGrid.cellList.Count;
            for (int i = 0; i < size; ++i)
            {
                var cell = this.memberGrid.cellList[i] as MemberListGridCell;
                cell.UncheckBingos();
            }
        }
    }

    /// <summary>
    /// Marks the grid cell of each selected member as selected. Each match is removed from a copy
    /// of the list, so each member marks only one cell, and the scan stops once all are found.
    /// </summary>
    public void ResetSelectedMember()
    {
        MemberListGridCell cell = null;
        MasterData.Member findMember = null;
        List<MasterData.Member> searchMembers = new List<MasterData.Member>(_selectedMemberList);

        var size = memberGrid.cellList.Count;
        for (int i = 0; i < size; ++i)
        {
            cell = memberGrid.cellList[i] as MemberListGridCell;

            if (searchMembers.Count == 0)
                break;

            findMember = searchMembers.Find((o)=>o.member_master_id == cell.CellData.member.member_master_id);
            if (findMember != null)
            {
                searchMembers.Remove(findMember);
                cell.SetSelect();
            }
        }
    }

    /// <summary>
    /// Indices beyond the selection are ignored. Without enough DM, the shortage popup receives
    /// _SendLevelUpMember for this index as its callback.
    /// </summary>
    public void SendLevelUpMember(int index)
    {
        if (index >= _selectedMemberList.Count)
            return;

        if (Singleton<LocalUserData>.Instance.IsEnoughDM(_selectedMemberList[index].LevelUpPrice))
        {
            _SendLevelUpMember(index);
            return;
        }

        InfoPopup.NotEnoughCurrency(DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM, _selectedMemberList[index].LevelUpPrice, () =>
                                                                                                      _SendLevelUpMember(index), null, null);
    }

    private void _SendLevelUpMember(int index)
    {
        // A member already at max level gets an info popup instead of a request.
        if (_selectedMemberList[index].IsMaxLevel)
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK,
                                                            Localization.Get("Label_Member_Level_Max")));
            return;
        }

        // Currency updates are held during the request and resumed on either error path.
        RadioStation.SetStopCurrencyUpdate(true);
        WAS_LEVEL_UP_MEMBER reqPacket = new WAS_LEVEL_UP_MEMBER();
        reqPacket.reqData.member_master_id = _selectedMemberList[index].member_master_id;
        reqPacket.resWasDataSuccessFn += packet =>
        {
            // The loading indicator stays on until the level-up popup has opened.
            Singleton<CEO>.Instance.ShowLoadingIndicator(true);

            PopupManager.Open<MemberLevelUpPopup>(
                new MemberLevelUpPopupData(_selectedMemberList[index]),
                onOpen: x => Singleton<CEO>.Instance.ShowLoadingIndicator(false),
                onClose: x =>
                {
                    // Closing the level-up popup recalculates the reward, refreshes the grid and
                    // slots, then broadcasts the member change and plays the currency animation.
                    _CheckJobReward();
                    _UpdateUI();
                    RadioStation.MemberUpdated();
                    RadioStation.DoCurrencyAnimation();
                });

        };
        reqPacket.resWasDataErrorFn += delegate(MasterData.WASObject_Error _packet)
        {
            RadioStation.SetStopCurrencyUpdate(false);
        };
        reqPacket.resNetErrorFn += delegate(WASPacketBase _packet)
        {
            RadioStation.SetStopCurrencyUpdate(false);
        };
        reqPacket.Send();
    }

    /// <summary>
    /// Deselects by clicking the member's grid cell instead of editing the list, so the cell's own
    /// click handling performs the removal. If no cell matches, nothing changes.
    /// </summary>
    public void RemoveSelectedMember(int index)
    {
        if (index < _selectedMemberList.Count)
        {
            var cell = memberGrid.cellList.Find((o)=> (o as MemberListGridCell).CellData.member.member_master_id == _selectedMemberList[index].member_master_id);
            if (null != cell)
            {
                var memberCell = cell as MemberListGridCell;
                memberCell.OnClickCell();
            }
        }
    }
}
