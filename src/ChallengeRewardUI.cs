/*
 * Builds the reward tab of a challenge. UpdateUI loads the master rewards for the challenge's
 * reward id and fills two box cells, one for the minimum guaranteed box and one for the maximum
 * box. It then splits the bonus rewards into the one with the highest win count, shown as the
 * final reward, and up to four additional rows. Clicking a row toggles a detail popup placed
 * beside it, and _lastSelected remembers the open row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using MasterData;
using MafiaDebug;
using UnityEngine;

public class ChallengeRewardUI : MonoBehaviour
{
    public GridBase boxGrid;

    public UITable additionalRewardTable;
    public GameObject additionalRewardUI;
    public ChallengeFinalRewardUI finalReward;

    public ChallengeAdditionalRewardCell[] additionalRewardCells;
    public ChallengeAdditionalRewardUI additionalDetailUI;

    private MasterData.WASObject_ChellengeInfo _curInfo = null;
    private ChallengeAdditionalRewardCell _lastSelected = null;
    private MasterData.MasterChallengeReward[] _rewards = null;

    public void UpdateUI(WASObject_ChellengeInfo info)
    {
        _curInfo = info;
        // _rewards is kept so that _OnSelectedAdditionalRewardCell can look up a clicked row's
        // record by win count.
        _rewards = MasterTable.Instance.GetMasterChallengeRewards(_curInfo.reward_id);

        // Any detail popup left open from an earlier challenge is closed first.
        additionalDetailUI.gameObject.SetActive(false);

        List<ChallengeBoxRewardCellData> boxDatas = new List<ChallengeBoxRewardCellData>();
        // The first and last records in master order become the "at least" and "maximum" boxes.
        // The array needs at least one record, and with exactly one record both cells show the
        // same box.
        boxDatas.Add(new ChallengeBoxRewardCellData(_rewards[0], Localization.Get("CODE_GAURANTEE_AT_LEAST")));
        boxDatas.Add(new ChallengeBoxRewardCellData(_rewards[_rewards.Length - 1], Localization.Get("CODE_MAXIUM_REWARD")));

        boxGrid.ClearChilds();
        boxGrid.AddCells(boxDatas);
        boxGrid.ResetPosition();

        // The table is hidden during the rebuild. If the rebuild returns early because there are
        // no additional rows, it stays hidden.
        additionalRewardTable.gameObject.SetActive(false);
        _UpdateAdditionalRewardCell(_rewards, _curInfo);
    }

    /// <summary>
    /// Maps win counts 1 to 12 onto reward_status1 to reward_status12, where a status of 1 means
    /// collected. Any other win count, including 0 and 13, returns false.
    /// </summary>
    public static bool IsCollectedReward(WASObject_ChellengeInfo info, uint winCount)
    {
        switch (winCount)
        {
            case 1:
                return info.reward_status1 == 1;

            case 2:
                return info.reward_status2 == 1;

            case 3:
                return info.reward_status3 == 1;

            case 4:
                return info.reward_status4 == 1;

            case 5:
                return info.reward_status5 == 1;

            case 6:
                return info.reward_status6 == 1;

            case 7:
                return info.reward_status7 == 1;

            case 8:
                return info.reward_status8 == 1;

            case 9:
                return info.reward_status9 == 1;

            case 10:
                return info.reward_status10 == 1;

            case 11:
                return info.reward_status11 == 1;
            case 12:
                return info.reward_status12 == 1;
        }

        return false;
    }

    private void _UpdateAdditionalRewardCell(MasterData.MasterChallengeReward[] rewards, WASObject_ChellengeInfo info)
    {
        // Records are sorted by WinCount, highest first, and those with no bonus are dropped. For
        // example, win counts 3, 5, 7 and 10 with bonuses on 5, 7 and 10 give the list 10, 7, 5.
        List<MasterChallengeReward> needRewardDesc = new List<MasterChallengeReward>(rewards.OrderByDescending(x => x.WinCount).ToArray());
        needRewardDesc.RemoveAll(x => x.BonusRewardCount == 0);

        MasterData.MasterChallengeReward finalRewardData = needRewardDesc.FirstOrDefault();
        if (finalRewardData == null)
        {
            //이럴경우는 데이터 파싱에서 문제난 상황이니 일일히 체크할 필요 없다.
            return;
        }

        // The head of the descending list, 10 in that example, goes to the final reward display.
        finalReward.UpdateUI(finalRewardData.WinCount, finalRewardData.BonusRewardType1, finalRewardData.BonusRewardType2, finalRewardData.BonusRewardCount, IsCollectedReward(info, finalRewardData.WinCount));

        // What remains after the final reward is removed (7 and 5 in the example) becomes the
        // additional rows, still highest first.
        needRewardDesc.RemoveAt(0);
        if (0 >= needRewardDesc.Count)
        {
            return;
        }

        List<ChallengeAdditionalRewardData> collectedRewards = new List<ChallengeAdditionalRewardData>();
        // Every row gets _OnSelectedAdditionalRewardCell as its click callback. The index passed
        // by Select is not used.
        collectedRewards.AddRange(needRewardDesc.Select((x, index) =>
        {
            return new ChallengeAdditionalRewardData(x.WinCount, x.BonusRewardType1, x.BonusRewardType2, x.BonusRewardCount, IsCollectedReward(info, x.WinCount), _OnSelectedAdditionalRewardCell);
        }).ToArray());

        // additionalRewardCells needs at least four entries. The background height of each row
        // shrinks as the row count grows: 1 row is 322, 2 rows are 160, 3 rows are 105 and 4 rows
        // are 76.
        switch (collectedRewards.Count)
        {
            case 1:
                {
                    additionalRewardCells[0].gameObject.SetActive(true);
                    additionalRewardCells[0].UpdateUI(collectedRewards[0], 322);

                    additionalRewardCells[1].gameObject.SetActive(false);
                    additionalRewardCells[2].gameObject.SetActive(false);
                    additionalRewardCells[3].gameObject.SetActive(false);
                }
                break;

            case 2:
                {
                    additionalRewardCells[0].gameObject.SetActive(true);
                    additionalRewardCells[0].UpdateUI(collectedRewards[0], 160);

                    additionalRewardCells[1].gameObject.SetActive(true);
                    additionalRewardCells[1].UpdateUI(collectedRewards[1], 160);

                    additionalRewardCells[2].gameObject.SetActive(false);
                    additionalRewardCells[3].gameObject.SetActive(false);
                }
                break;

            case 3:
                {
                    additionalRewardCells[0].gameObject.SetActive(true);
                    additionalRewardCells[0].UpdateUI(collectedRewards[0], 105);

                    additionalRewardCells[1].gameObject.SetActive(true);
                    additionalRewardCells[1].UpdateUI(collectedRewards[1], 105);

                    additionalRewardCells[2].gameObject.SetActive(true);
                    additionalRewardCells[2].UpdateUI(collectedRewards[2], 105);

                    additionalRewardCells[3].gameObject.SetActive(false);
                }
                break;

            case 4:
                {
                    additionalRewardCells[0].gameObject.SetActive(true);
                    additionalRewardCells[0].UpdateUI(collectedRewards[0], 76);

                    additionalRewardCells[1].gameObject.SetActive(true);
                    additionalRewardCells[1].UpdateUI(collectedRewards[1], 76);

                    additionalRewardCells[2].gameObject.SetActive(true);
                    additionalRewardCells[2].UpdateUI(collectedRewards[2], 76);

                    additionalRewardCells[3].gameObject.SetActive(true);
                    additionalRewardCells[3].UpdateUI(collectedRewards[3], 76);
                }
                break;

            default:
                {
                    // With five or more rows, the whole additional-reward block and all four cells
                    // are hidden and an error is logged. The table below is still activated.
                    additionalRewardUI.SetActive(false);

                    additionalRewardCells[0].gameObject.SetActive(false);
                    additionalRewardCells[1].gameObject.SetActive(false);
                    additionalRewardCells[2].gameObject.SetActive(false);
                    additionalRewardCells[3].gameObject.SetActive(false);

                    MafiaDebug.Debug.LogError(string.Format("Can't apply challenge reward count ({0})", collectedRewards.Count));
                }
                break;
        }

        additionalRewardTable.gameObject.SetActive(true);
        additionalRewardTable.Reposition();
    }

    /// <summary>
    /// A click on the open row closes the detail popup. A click on any other row reopens the popup
    /// level with that row and fills it with the row's data.
    /// </summary>
    private void _OnSelectedAdditionalRewardCell(ChallengeAdditionalRewardCell selectedCell)
    {
        if (_lastSelected == selectedCell)
        {
            additionalDetailUI.gameObject.SetActive(false);
            _lastSelected = null;
        }
        else
        {
            _lastSelected = selectedCell;

            // Deactivating and then reactivating the popup makes Unity run its disable and enable
            // callbacks again, even when it was already open for another row.
            additionalDetailUI.gameObject.SetActive(false);
            additionalDetailUI.gameObject.SetActive(true);

            float posY = selectedCell.transform.position.y;
            float posX = additionalDetailUI.transform.position.x;

            // Only the height follows the clicked row. The popup keeps its own x and is placed at
            // z = 1.
            additionalDetailUI.transform.position = new Vector3(posX, posY, 1);

            // The record is found by matching win counts, so two records sharing a WinCount would
            // resolve to the first one. The popup types, not the bonus types, are sent to the
            // detail view.
            MasterData.MasterChallengeReward challengeData = Array.Find(_rewards, x => x.WinCount == selectedCell.WinCondition);
            if (challengeData != null)
            {
                // No collectable flag or callback is passed, so the collect button of the detail
                // view stays disabled when it is opened from here.
                additionalDetailUI.UpdateUI(_curInfo.challenge_idx, challengeData.WinCount, challengeData.BonusRewardPopupType1, challengeData.BonusRewardPopupType2, challengeData.BonusRewardCount);
            }
        }
    }
}

/// <summary>
/// Carries one additional-reward row from ChallengeRewardUI to
/// ChallengeAdditionalRewardCell.UpdateUI, including the click callback.
/// </summary>
public class ChallengeAdditionalRewardData
{
    public uint win;
    public uint type1;
    public uint type2;
    public uint amount;
    public bool collected;
    public System.Action<ChallengeAdditionalRewardCell> clickCallback;

    public ChallengeAdditionalRewardData(uint w, uint t1, uint t2, uint amnt, bool got, System.Action<ChallengeAdditionalRewardCell> callback = null)
    {
        win = w;
        type1 = t1;
        type2 = t2;
        amount = amnt;
        collected = got;
        clickCallback = callback;
    }
}
