/*
 * Job slot item for a job that is ready to start: it shows the title, background art, time and
 * maximum gold, and a click opens the member selection popup. InitData also shows a new badge when
 * a stored per-slot flag is set. LevelUp animates the gold maximum from its old value to the new
 * one.
 */
using MasterData;
using System.Collections;
using System.Text;
using BeaconTool;
using UnityEngine;

/// <summary>
/// 준비되었을때의 아이템
/// </summary>
public class ReadyJob : BaseJob
{
    public UILabel      jobName;
    public UITexture    jobBackground;
    public UILabel      goldAmount;
    public UILabel      bingoAmount;
    public UILabel      jobTime;
    public GameObject   jobLevelUpEffect;
    public GameObject   newIcon;

    private uint _prevGoldMax;


    public ReadyJob()
    {}

    #region implement

    public override void InitData(WASObject_JobInfo info)
    {
        UpdateData(info);

        // The flag is cleared as soon as it is read, so the badge appears on the first InitData
        // after the flag is set and not again.
        if (MafiaPlayerPrefs.GetBool("jobLockSlot" + info.job_slot_master_id))
        {
            MafiaPlayerPrefs.SetBool("jobLockSlot" + info.job_slot_master_id, false);
            newIcon.SetActive(true);
        }
        else
        {
            newIcon.SetActive(false);
        }
    }

    public override void UpdateData(WASObject_JobInfo info)
    {
        // Super
        base.UpdateData(info);

        MasterJobBackground masterBG = MasterTable.Instance.GetMasterJobBackgroundInfo(info.job_background_master_id);
        if (masterBG != null)
        {
            jobName.text = masterBG.LocalJobTitle;
            jobBackground.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(masterBG.Art_AssetBundleName, masterBG.Art);
        }

        bingoAmount.text = "x 1";
        jobTime.text = MinToString(info.job_time_min);

        this.goldAmount.text = string.Format("0/{0}", info.job_reward_gold_max.ToString("N0"));
        // Remembered so LevelUp can tell whether new info raised the gold maximum and animate from
        // the old value.
        this._prevGoldMax = info.job_reward_gold_max;

        clickButton.onClick.Clear();
        
        clickButton.onClick.Add( new EventDelegate(
            delegate () {
                this.OpenJobMemberPopup();
            }
        ));
    }

    #endregion implement

    public void LevelUp(WASObject_JobInfo info)
    {
        if(this._prevGoldMax < info.job_reward_gold_max)
        {// 업그레이드로 보상 증가된경우
            this.jobLevelUpEffect.SetActive(true);
            this.StartCoroutine(this._Coroutine_AnimatingGold(this._prevGoldMax, info));
        }

        // This runs at once and resets the label and _prevGoldMax; the coroutine then overwrites
        // the label each frame until it ends with its own refresh.
        UpdateData(info);
    }

    private IEnumerator _Coroutine_AnimatingGold(uint prev, WASObject_JobInfo updatedInfo)
    {
        float time = 0f;
        // Dividing the gap by one second gives a rate that covers it in about a second: from 1,000
        // to 1,600 gold adds 600 per second, and the loop stops once elapsed time passes 1.
        float speed = (float)(updatedInfo.job_reward_gold_max - prev) / 1f;
        float current = (float)prev;
        while (time <= 1)
        {
            current = current + speed * Time.deltaTime;
            this.goldAmount.text = string.Format("0/{0}", current.ToString("N0"));

            time += Time.deltaTime;

            yield return null;
        }

        UpdateData(updatedInfo);
    }

    public static string MinToString(uint mins)
    {
        StringBuilder sb = new StringBuilder();

        // For example, 135 minutes gives hour 2 and min 15. A zero part is skipped, so 0 minutes
        // returns an empty string.
        int hour = (int)mins / 60;
        int min = (int)mins % 60;

        if (0 < hour) DurationIndicator.AddHour(hour, ref sb);
        if (0 < min) DurationIndicator.AddMin(min, ref sb);

        return sb.ToString();
    }

    /// <summary>
    /// 현재 아이템에 구성된 정보를 기반으로 사람 선택 팝업을 생성
    /// </summary>
    public void OpenJobMemberPopup()
    {
        JobMemberSelectPopupData _newpopup = new JobMemberSelectPopupData();
        _newpopup.job_slot_master_id = this._curData.job_slot_master_id;
        PopupManager.Open<JobMemberSelectPopup>(_newpopup);
    }
}
