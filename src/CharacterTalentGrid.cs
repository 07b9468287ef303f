/*
 * Builds the talent tree for one talent page and tracks the points the player adds before they are
 * sent to the server. InitTalent creates one cell per master talent; each cell's button registers
 * itself here, and clicks come back through OnTalentButtonClick. Pending counts are kept in
 * _talentPointList and pushed to the buttons by UpdateCellPoint. UpdateTalentPoint then totals all
 * button counts, unlocks rows and sets the apply, reset and init buttons. Apply and reset send
 * packets and rebuild the page on success.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Singleton;

public class CharacterTalentGrid : GridBase
{
    public UILabel labelTalentPoint;
    public UILabel labelRemainTalentPoint;
    public UIButton buttonInit;
    public UIButton buttonReset;
    public UIButton buttonApply;
    public GameObject objectRedDot;

    /// <summary>
    /// Pending changes: one entry per clicked talent, holding that talent's full count after the
    /// clicks.
    /// </summary>
    private List<REQ_APPLY_TALENT.TALENT_POINT> _talentPointList = new List<REQ_APPLY_TALENT.TALENT_POINT>();
    private List<CharacterTalentGridCellButton> _talentButtonList = new List<CharacterTalentGridCellButton>();
    private List<CharacterTalentGridCell> _talentCellList = new List<CharacterTalentGridCell>();

    private uint _currentPage;
    /// <summary>
    /// Sum of every registered button's count, both saved and pending; UpdateTalentPoint recomputes
    /// it.
    /// </summary>
    private uint _currentPoint;

    public void InitTalent(uint page)
    {
        _currentPoint = 0;
        _currentPage = page;

        InitTalent();
    }

    private void InitTalent()
    {
        // Buttons register themselves when their cell receives data, so old registrations are
        // cleared first; otherwise RegistTalentButton would reject the new buttons as duplicates.
        _talentPointList.Clear();
        _talentButtonList.Clear();
        _talentCellList.Clear();
        ClearChilds();

        var talentCellList = MasterTable.Instance.master_talent
            .OrderBy(x => x.Order)
            .Select(x => new CharacterTalentGridCellData(x, _currentPage))
            .ToArray();
        AddCells(talentCellList);

        for (int i = 0; i < cellList.Count; ++i)
            _talentCellList.Add(cellList[i] as CharacterTalentGridCell);

        UpdateTalentPoint();

        buttonApply.isEnabled = false;
        objectRedDot.SetActive(buttonApply.isEnabled);
        buttonReset.gameObject.SetActive(false);
        buttonInit.gameObject.SetActive(!buttonReset.gameObject.activeSelf);
    }

    public void RegistTalentButton(CharacterTalentGridCellButton cellButton)
    {
        // Talent IDs must be unique; a second button with the same ID is logged and ignored.
        CharacterTalentGridCellButton oldButton = _talentButtonList.Find(x => x.TalentID == cellButton.TalentID);
        if (oldButton != null)
        {
            Debug.LogErrorFormat("CharacterTalentGrid - Already registed Talent Button : {0}"
                , oldButton.TalentID
            );
            return;
        }

        _talentButtonList.Add(cellButton);
    }

    public void OnTalentButtonClick(CharacterTalentGridCellButton cellButton)
    {
        // Clicks stop once the total reaches the player's talent points; each click adds at most
        // one, so clicking alone cannot push the total past them.
        if (_currentPoint >= Singleton<LocalUserData>.Instance.user_talent_point)
            return;

        REQ_APPLY_TALENT.TALENT_POINT point = _talentPointList.Find(x => x.talent_master_id == cellButton.TalentID);
        // AddPoint stops at the talent's maximum, so clicking a full talent stores the same count
        // again.
        if (point == null)
            _talentPointList.Add(new REQ_APPLY_TALENT.TALENT_POINT(cellButton.TalentID, cellButton.AddPoint()));
        else
            point.talent_point = cellButton.AddPoint();

        UpdateCellPoint();
        UpdateTalentPoint();
    }

    private void UpdateTalentPoint()
    {
        _currentPoint = 0;
        float rowCount = 0;

        for (int i = 0; i < _talentButtonList.Count; ++i)
            _currentPoint += _talentButtonList[i].TalentPoint;

        for (int i = 0; i < _talentCellList.Count; ++i)
        {
            _talentCellList[i].UpdateCurrentPoint(_currentPoint);
            // The modify bar is above zero only on buttons given a count through UpdatePoint, so a
            // positive sum means changes are pending; for example, one click on a talent with
            // MaxPoint 5 and no saved points gives 0.2.
            rowCount += _talentCellList[i].cellButtons.spritePointModify.fillAmount;
        }

        labelTalentPoint.text = _currentPoint.ToString();
        // Remaining points are the player's talent points minus the total; for example, 10 owned
        // and 7 placed leaves 3.
        labelRemainTalentPoint.text = (Singleton<LocalUserData>.Instance.user_talent_point - _currentPoint).ToString();

        buttonApply.isEnabled = rowCount > 0;
        objectRedDot.SetActive(buttonApply.isEnabled);
        // Reset is shown while changes are pending and Init otherwise, and Init is enabled only
        // when some points are placed.
        buttonReset.gameObject.SetActive(rowCount > 0);
        buttonInit.gameObject.SetActive(!buttonReset.gameObject.activeSelf);
        buttonInit.isEnabled = _currentPoint != 0;
    }

    private void UpdateCellPoint()
    {
        for (int i = 0; i < _talentCellList.Count; ++i)
        {
            // TalentID 0 marks a button with no master talent, which has no count to show.
            if (_talentCellList[i].cellButtons.TalentID == 0)
                continue;

            REQ_APPLY_TALENT.TALENT_POINT point = _talentPointList.Find(x => x.talent_master_id == _talentCellList[i].cellButtons.TalentID);
            if (point != null)
                _talentCellList[i].cellButtons.UpdatePoint(point.talent_point);
        }
    }

    public void ResetPoint()
    {
        for (int i = 0; i < _talentCellList.Count; ++i)
        {
            if (_talentCellList[i].cellButtons.TalentID == 0)
                continue;

            // Sets every active button's count and modify bar to zero before the pending list is
            // dropped.
            _talentCellList[i].cellButtons.UpdatePoint(0);
        }

        _talentPointList.Clear();

        UpdateTalentPoint();
    }

    public void SendResetTalent()
    {
        WAS_RESET_TALENT wasPacket = new WAS_RESET_TALENT();
        wasPacket.reqData.talent_page = _currentPage;

        wasPacket.resWasDataSuccessFn += delegate (WASPacketBase _packet)
        {
            // On success the page is rebuilt, which drops any pending changes, and the loading
            // indicator is hidden.
            InitTalent();
            RadioStation.UserDataUpdated();
            Singleton<CEO>.Instance.ShowLoadingIndicator(false);
        };

        wasPacket.Send();
    }

    public void SendApplyTalent()
    {
        WAS_APPLY_TALENT wasPacket = new WAS_APPLY_TALENT();
        wasPacket.reqData.talent_page = _currentPage;
        // The server receives each changed talent with its full count, not the number of clicks.
        wasPacket.reqData.apply_talent = _talentPointList.ToArray();

        wasPacket.resWasDataSuccessFn += delegate (WASPacketBase _packet)
        {
            InitTalent();
            RadioStation.UserDataUpdated();
            Singleton<CEO>.Instance.ShowLoadingIndicator(false);

            SimpleInfoPopup.ShowSimpleInfo(
                Localization.Get("Label_Notification_Talent_Apply"), 
                SimpleInfoPopupData.SimpleInfoType.Info);
        };

        wasPacket.Send();
    }

    private void GameGuideClose()
    {
        PopupManager.Close<TalentPopup>();
    }
}
