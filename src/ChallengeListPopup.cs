/*
 * Lists the local user's challenges in one of two grids: one to three challenges go in a centered
 * grid, four or more in a left-pivoted grid. Opening the popup clears both grids and rebuilds the
 * list. A data update instead tries to rebind the existing cells in place, and falls back to a
 * full rebuild when the active cells in the center grid no longer match the user's challenge
 * array. Both paths filter challenges through GetChallenges and sort them by Order before building
 * cell data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChallengeListPopup : PopupBase
{
    public UIScrollView scrollView;
    public GridBase centerPivotGrid;
    public GridBase leftPivotGrid;

    /// <summary>
    /// The passed data is ignored; the refresh always reads the current challenges from
    /// LocalUserData.
    /// </summary>
    public override void OnUpdateData(object data)
    {
        _ForceUpdate();
    }

    #region BaseMethods

    public override void OnOpenEnter(object data, Action callback)
    {
        // The back handler is keyed by this popup's id and sends the user to the lobby zone.
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, _OnBackButton));
        centerPivotGrid.ClearChilds();
        leftPivotGrid.ClearChilds();
        _UpdateList();        
        base.OnOpenEnter(data, callback);
    }

    public override void OnOpenEnd()
    {      
        // Puts the money bar in its job-list layout with the localized challenge-mode title, then
        // shows ChallengeEnterPopup again if it is still open.
        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.JobListScene, Localization.Get("Label_Challenge_Mode")),null);
        if (PopupManager.IsOpendPopup("ChallengeEnterPopup"))
        {
            PopupManager.UnHide("ChallengeEnterPopup");
        }
    }

    #endregion

    #region Events

    private void _OnBackButton()
    {
        _QuitToLobby();
    }

    #endregion

    #region Methods

    private void _QuitToLobby()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }

    /// <summary>
    /// Copies the array into a new list, so removals never touch the user data. It drops ended
    /// challenges unless their status is Reward, and drops Reward challenges once a day has passed
    /// since end_datetime by server time. For example, a Reward challenge ending at 10:00 stays
    /// listed until 10:00 the next day.
    /// </summary>
    private List<MasterData.WASObject_ChellengeInfo> GetChallenges(MasterData.WASObject_ChellengeInfo[] infos)
    {
        List<MasterData.WASObject_ChellengeInfo> challenges = new List<MasterData.WASObject_ChellengeInfo>(infos);

        challenges.RemoveAll(x => x.IsEnded == true && x.Status != ChallengeStatus.Reward);
        challenges.RemoveAll(x => x.end_datetime.AddDays(1d) <= Util.GetServerTime() && x.Status == ChallengeStatus.Reward);

        return challenges;
    }

    private void _UpdateList()
    {
        centerPivotGrid.ClearChilds();
        leftPivotGrid.ClearChilds();

        List<MasterData.WASObject_ChellengeInfo> challenges = GetChallenges(Singleton<LocalUserData>.Instance.challenge);

        challenges.RemoveAll(x => x.IsEnded == true && x.Status != ChallengeStatus.Reward);

        // With no challenges left, both grids stay empty, but the scroll view is still reset.
        if (0 < challenges.Count)
        {
            // The count picks the layout: 3 challenges use the center grid, while 4 use the left
            // grid.
            if( 3 >= challenges.Count)
            {
                _UpdateCenterCell(challenges);
            }
            else
            {
                _UpdateLeftCell(challenges);
            }
        }

        // This runs after a cell method has set contentPivot, so the scroll view snaps to the
        // chosen pivot.
        scrollView.ResetPosition();
    }

    private void _UpdateCenterCell(List<MasterData.WASObject_ChellengeInfo> centerList)
    {
        // Exactly two cells slide in from the left and the right with no delay. Otherwise cells
        // alternate top and bottom and start index * 0.1 seconds apart, so the third cell starts
        // at 0.2 s.
        if (centerList.Count == 2)
        {
            centerPivotGrid.AddCells(centerList.OrderBy(x => x.Order).Select((x, index) => new ChallengeBinderData(x.challenge_idx
                                                                                                        , index % 2 == 0 ? ChallengeBinderData.fromDirection.FROM_LEFT : ChallengeBinderData.fromDirection.FROM_RIGHT
                                                                                                        , LeanTweenType.easeOutQuart
                                                                                                        , 0f)).ToArray());
        }
        else
        {
            centerPivotGrid.AddCells(centerList.OrderBy(x => x.Order).Select((x, index) => new ChallengeBinderData(x.challenge_idx
                                                                                                        , index % 2 == 0 ? ChallengeBinderData.fromDirection.FROM_TOP : ChallengeBinderData.fromDirection.FROM_BOTTOM
                                                                                                        , LeanTweenType.easeOutQuart
                                                                                                        , index * 0.1f)).ToArray());
        }

        // Centers the content and resets the unused left grid.
        scrollView.contentPivot = UIWidget.Pivot.Center;
        leftPivotGrid.ResetPosition();
    }

    private void _ForceUpdateCenterCell(List<MasterData.WASObject_ChellengeInfo> centerList)
    {
        // Rebinds the existing cells with only the challenge index, so no entry animation or delay
        // is given.
        centerPivotGrid.UpdateCells(centerList.OrderBy(x => x.Order).Select((x) => new ChallengeBinderData(x.challenge_idx)).ToArray());
    }

    private void _UpdateLeftCell(List<MasterData.WASObject_ChellengeInfo> leftList)
    {
        // Cells alternate top and bottom with the same 0.1 s stagger as the center grid, so the
        // fifth cell starts at 0.4 s.
        leftPivotGrid.AddCells( leftList.OrderBy(x => x.Order).Select((x, index) => new ChallengeBinderData( x.challenge_idx
                                                                                                    , index % 2 == 0 ? ChallengeBinderData.fromDirection.FROM_TOP : ChallengeBinderData.fromDirection.FROM_BOTTOM
                                                                                                    , LeanTweenType.easeOutQuart
                                                                                                    , index * 0.1f)).ToArray());

        // Pins the content to the left edge so a long list scrolls from the first cell, and resets
        // the unused center grid.
        scrollView.contentPivot = UIWidget.Pivot.Left;
        centerPivotGrid.ResetPosition();
    }

    private void _ForceUpdateLeftCell(List<MasterData.WASObject_ChellengeInfo> leftList)
    {
        leftPivotGrid.UpdateCells(leftList.OrderBy(x => x.Order).Select((x) => new ChallengeBinderData(x.challenge_idx)).ToArray());
    }

    private void _ForceUpdate()
    {
        // Maps ChallengeIndex to each active cell in the center grid. Dictionary.Add throws if two
        // active cells share an index.
        Dictionary<uint, ChallengeModeCellBinder> uiChallengeCells = new Dictionary<uint, ChallengeModeCellBinder>();

        Transform childTransform = null;
        ChallengeModeCellBinder childElem = null;
        //Transform활성화 기반 Update
        for (int i = 0, childCount = this.centerPivotGrid.transform.childCount; i < childCount; i++)
        {
            childTransform = centerPivotGrid.transform.GetChild(i);
            childElem = childTransform.GetComponent<ChallengeModeCellBinder>();
            if (null != childElem
                && childTransform.gameObject.activeSelf)
            {
                uiChallengeCells.Add(childElem.ChallengeIndex, childElem);
            }
        }

        // The count is compared with the raw challenge array, before any filtering; any difference
        // forces a full rebuild.
        int challengeCount = Singleton<LocalUserData>.Instance.challenge.Length;
        if (uiChallengeCells.Count != challengeCount)
        {
            _UpdateList();
            return;
        }
        else
        {
            bool needUpdateAll = false;
            // Every challenge in the array must already have a cell; one missing index is enough
            // to rebuild everything.
            for (int i = 0; i < challengeCount; i++)
            {
                if(false == uiChallengeCells.ContainsKey(Singleton<LocalUserData>.Instance.challenge[i].challenge_idx))
                {
                    needUpdateAll = true;
                    break;
                }
            }
            if (needUpdateAll)
            {
                _UpdateList();
                return;
            }
        }

        //데이터 Update
        List<MasterData.WASObject_ChellengeInfo> challenges = GetChallenges(Singleton<LocalUserData>.Instance.challenge);

        challenges.RemoveAll(x => x.IsEnded == true && x.Status != ChallengeStatus.Reward);

        if (0 < challenges.Count)
        {
            if (3 >= challenges.Count)
            {
                _ForceUpdateCenterCell(challenges);
            }
            else
            {
                _ForceUpdateLeftCell(challenges);
            }
        }
    }
    #endregion
}
