/*
 * Shows the user's bingo rows through one BingoLine per row and raises an alarm label when the
 * currently selected members would earn bingo rewards. Row i of any row array is drawn by
 * lines[i], whether the array is passed in or read from LocalUserData.Instance.bingo. While the
 * component is enabled, RadioStation.OnUpdateBingo triggers an animated refresh.
 * ApplyCollectableBingo sorts the selected members' card ids into two lists, lets each line mark
 * expected rewards from them, then reduces per-member totals to the alarm. The static helpers
 * judge rows from their five done flags and the reward-taken flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BingoBoard : MonoBehaviour 
{
    /// <summary>
    /// One BingoLine per row; row i of every update goes to lines[i], so this array needs at least
    /// as many entries as the row arrays.
    /// </summary>
    public BingoLine[] lines;
    public BingoTimer timer;
    /// <summary>
    /// Optional; every use checks for null, and this class only ever sets it to "!" or hides it.
    /// </summary>
    public UILabel bingoRewardAlarmCount;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling into a
    /// disabled board; the two must stay paired or the event keeps a reference to this board.
    /// </summary>
    public void OnEnable() {
        RadioStation.OnUpdateBingo += _RefreshBingoBoard;
    }

    public void OnDisable() {
        RadioStation.OnUpdateBingo -= _RefreshBingoBoard;
    }

    // 빙고 상태 완전 갱신
    public void Init (MasterData.WASObject_BingoRow[] row)
    {
        // Draws the board from LocalUserData.Instance.bingo, then wipes every line's reward
        // expectation and hides the alarm, so a reopened board shows no prediction left over from
        // an earlier selection.
        UpdateBingoBoard(LocalUserData.Instance.bingo);

        int i, length;
        for(i = 0, length = lines.Length ; i < length ; ++i) {
            lines[i].ClearExpectation();
        }

        if(null != bingoRewardAlarmCount) {
            bingoRewardAlarmCount.gameObject.SetActive(false);
        }
    }

    // 빙고 상태 갱신
    public void UpdateBingoBoard (MasterData.WASObject_BingoRow[] rows)
    {
        int i, length;
        // A rows array longer than lines throws IndexOutOfRangeException, and lines past the end
        // of rows keep their previous data.
        for(i = 0, length = rows.Length ; i < length ; ++i) {
            lines[i].SetBingoData(row: rows[i]);
        }
    }

    // 수집가능한 빙고카드의 전체 보상 결과를 계산
    public void ApplyCollectableBingo (List<MasterData.Member> selected, uint rewardMemberCount)
    {
        // completeWay collects guaranteed card ids and collectableWay collects ids only some
        // selected members share.
        List<uint> completeWay = new List<uint>();
        List<uint> collectableWay = new List<uint>();

        // With no more members than reward slots, every selected member's three card ids count as
        // guaranteed, duplicates included, and id 0 is dropped.
        if(selected.Count <= rewardMemberCount) {
            int i, length;
            for(i = 0, length = selected.Count ; i < length ; ++i) {
                completeWay.Add(selected[i].member_bingo_card_master_id1);
                completeWay.Add(selected[i].member_bingo_card_master_id2);
                completeWay.Add(selected[i].member_bingo_card_master_id3);
            }
            completeWay.RemoveAll(x=>x == 0);
        }
        else {
            // Otherwise count each id's occurrences across the selection; e.g. members {5,7,0} and
            // {5,8,0} give 5→2, 7→1, 8→1, 0→2, and once 0 is removed id 5 reaches selected.Count
            // (2) and becomes guaranteed while 7 and 8 go to collectableWay.
            System.Collections.Generic.Dictionary<uint, int> count = new System.Collections.Generic.Dictionary<uint, int>();
            int i, length;
            for(i = 0, length = selected.Count ; i < length ; ++i) {
                if(!count.ContainsKey(key: selected[i].member_bingo_card_master_id1))
                    count.Add(key: selected[i].member_bingo_card_master_id1, value: 1);
                else
                    ++count[key: selected[i].member_bingo_card_master_id1];

                if(!count.ContainsKey(key: selected[i].member_bingo_card_master_id2))
                    count.Add(key: selected[i].member_bingo_card_master_id2, value: 1);
                else
                    ++count[key: selected[i].member_bingo_card_master_id2];

                if(!count.ContainsKey(key: selected[i].member_bingo_card_master_id3))
                    count.Add(key: selected[i].member_bingo_card_master_id3, value: 1);
                else
                    ++count[key: selected[i].member_bingo_card_master_id3];
            }
            count.Remove(0);

            System.Collections.Generic.Dictionary<uint, int>.Enumerator iter = count.GetEnumerator();
            while(iter.MoveNext()) {
                // Uses <= so an id repeated inside one member's three slots also counts toward the
                // threshold.
                if(selected.Count <= iter.Current.Value) {
                    completeWay.Add(iter.Current.Key);
                }
                else {
                    collectableWay.Add(iter.Current.Key);
                }
            }
        }

        // Both lists go by ref to each line, which may change them, so completeWay's size is
        // captured first to measure the change afterwards.
        int collectableCount = completeWay.Count;
        int completeCount = collectableWay.Count;

        int i2, length2;
        for(i2 = 0, length2 = lines.Length ; i2 < length2 ; ++i2) {
            // Each line is cleared and then reads the shared lists, so it sees them as the lines
            // before it left them.
            lines[i2].ClearExpectation();
            lines[i2].ExpectBingoReward(fixedRewards: ref completeWay, randRewards: ref collectableWay);
        }

        // The shrink of completeWay across all lines; e.g. 6 ids before and 2 after gives 4.
        int expectingRewardCount = collectableCount - completeWay.Count;

        int maxRewardCount = 0;
        // Starting at 3 caps the per-member minimum at 3; with an empty selection the minimum
        // stays 3, which the branch below ignores.
        int minRewardCount = 3;
        int rewardCount = 0;

        List<uint> memberWay = new List<uint>();

        int i3, length3;
        // For each selected member, totals what all lines expect from that member's three ids and
        // tracks the largest and smallest total over the selection.
        for(i3 = 0, length3 = selected.Count ; i3 < length3 ; ++i3) {
            memberWay.Clear();
            memberWay.Add(selected[i3].member_bingo_card_master_id1);
            memberWay.Add(selected[i3].member_bingo_card_master_id2);
            memberWay.Add(selected[i3].member_bingo_card_master_id3);

            rewardCount = 0;
            int j, length4;
            for(j = 0, length4 = lines.Length ; j < length4 ; ++j) {
                rewardCount += lines[j].CountExpectingBingoReward(rewards: ref memberWay);
            }

            maxRewardCount = Mathf.Max(a: maxRewardCount, b: rewardCount);
            minRewardCount = Mathf.Min(a: minRewardCount, b: rewardCount);
        }

        // 1개도 선택안했다면 보상을 표시하지 않는다.
        if(selected.Count == 0) {
            _ShowBingoRewardAlarm(minRewardCount: 0, maxRewardCount: 0);
        }
        // 선택한 멤버수가 보상멤버수보다 같다면, 최소보상==최대보상개수여야 한다.
        else if(selected.Count == rewardMemberCount) {
            // When the selection exactly fills the reward slots, both bounds use the completeWay
            // shrink instead of per-member totals.
            _ShowBingoRewardAlarm(minRewardCount: expectingRewardCount, maxRewardCount: expectingRewardCount);
        }
        else {
            _ShowBingoRewardAlarm(minRewardCount: minRewardCount, maxRewardCount: maxRewardCount);
        }
    }

    private void _ShowBingoRewardAlarm (int minRewardCount, int maxRewardCount)
    {
        if(null == bingoRewardAlarmCount)
            return;

        // Only whether either bound is positive matters; the numbers themselves are not shown.
        if(0 < minRewardCount || 0 < maxRewardCount) {
            bingoRewardAlarmCount.gameObject.SetActive(true);
            bingoRewardAlarmCount.text = "!";
        }
        else {
            bingoRewardAlarmCount.gameObject.SetActive(false);
        }
    }

    private void _RefreshBingoBoard () 
    {
        // Runs on RadioStation.OnUpdateBingo and re-reads the user's rows at event time.
        RefreshBingoBoard(LocalUserData.Instance.bingo);
    }

    // 빙고 상태 갱신 및 애니메이션
    public void RefreshBingoBoard (MasterData.WASObject_BingoRow[] rows)
    {
        int i, length;
        for(i = 0, length = rows.Length ; i < length ; ++i) {
            // Same row-to-line indexing as UpdateBingoBoard, but each line plays its shuffle
            // animation with the new row.
            lines[i].PlayShuffle(row: rows[i]);
        }
    }

    // 수집가능한 빙고보상이 있는 빙고카드 목록을 돌려준다.
    public List<uint> GetCollectableBingos ()
    {
        // Gathers distinct card ids from all five slots of every row whose done flag is not 1, in
        // first-seen order; e.g. two rows both missing id 12 yield 12 once.
        List<uint> collectBingoIDs = new List<uint>();
        int i, length;
        for(i = 0, length = LocalUserData.Instance.bingo.Length ; i < length ; ++i) {
            MasterData.WASObject_BingoRow now = LocalUserData.Instance.bingo[i];
            if(now.bingo_card_master_id1_done != 1 && !collectBingoIDs.Contains(now.bingo_card_master_id1))
                collectBingoIDs.Add(now.bingo_card_master_id1);
            if(now.bingo_card_master_id2_done != 1 && !collectBingoIDs.Contains(now.bingo_card_master_id2))
                collectBingoIDs.Add(now.bingo_card_master_id2);
            if(now.bingo_card_master_id3_done != 1 && !collectBingoIDs.Contains(now.bingo_card_master_id3))
                collectBingoIDs.Add(now.bingo_card_master_id3);
            if(now.bingo_card_master_id4_done != 1 && !collectBingoIDs.Contains(now.bingo_card_master_id4))
                collectBingoIDs.Add(now.bingo_card_master_id4);
            if(now.bingo_card_master_id5_done != 1 && !collectBingoIDs.Contains(now.bingo_card_master_id5))
                collectBingoIDs.Add(now.bingo_card_master_id5);
        }
        return collectBingoIDs;
    }

    // 모든 빙고에 대한 결과를 돌려주는 함수.
    // 하나라도 true가 아닌 빙고가 있다면 false를 돌려준다.
    public static bool CheckAllBingo (MasterData.WASObject_BingoRow[] rows)
    {
        // Rows whose reward was already taken are skipped, so an empty array, or one where each
        // row is either rewarded or complete, returns true.
        for(int i=0, length=rows.Length ; i < length ; ++i) {
            if(rows[i].bingo_get_reward == 1)
                continue;

            if(!CheckBingo(rows[i]))
                return false;
        }

        return true;
    }

    // 해당 빙고가 수집가능한 상태인지 체크확인.
    public static bool CheckBingo (MasterData.WASObject_BingoRow row)
    {
        // A row is complete only when all five done flags equal exactly 1; any other value counts
        // as not done.
        if(row.bingo_card_master_id1_done == 1 && 
           row.bingo_card_master_id2_done == 1 && 
           row.bingo_card_master_id3_done == 1 && 
           row.bingo_card_master_id4_done == 1 && 
           row.bingo_card_master_id5_done == 1)
        {
            return true;
        }

        return false;
    }

    // 보상받을 빙고정보를 돌려준다.
    public static MasterData.WASObject_BingoRow CollectableBingoReward (MasterData.WASObject_BingoRow[] rows)
    {
        // Returns the first row in array order that is complete but not yet rewarded, or null if
        // none is.
        for(int i=0, length=rows.Length ; i < length ; ++i) {
            if(rows[i].bingo_get_reward == 1)
                continue;

            if(CheckBingo(rows[i]))
                return rows[i];
        }

        return null;
    }
}
