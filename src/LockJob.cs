/*
 * Job slot item shown while a job is locked. After the base update it fills the chapter and
 * episode labels from the job's unlock requirements. It then rebinds the button so a click shows
 * the locked-state explanation.
 */
using MasterData;
using UnityEngine;

public class LockJob : BaseJob
{
    public UILabel      labelChapter;
    public UILabel      labelEpisode;
    public SimpleInfo   disableInfo;


    public LockJob()
    {}

    #region implement
    public override void UpdateData(WASObject_JobInfo info)
    {
        // Super
        base.UpdateData(info);
        
        // The labels keep their previous text if either the spot or its episode cannot be found.
        MasterStorySpotInfo masterSpot = ScenarioManager.Instance.GetMasterSpotInfo(1, info.job_unlock_chapter, info.job_unlock_spot);
        if (masterSpot != null)
        {
            MasterStoryEpisodeInfo masterEpisode = ScenarioManager.Instance.GetEpisodeInfo(masterSpot.GroupID, info.job_unlock_episode);
            if (masterEpisode != null)
            {
                labelChapter.text   = string.Format( Localization.Get("Code_Chapter"), " " + info.job_unlock_chapter.ToString());
                labelEpisode.text   = Localization.Get(masterEpisode.Name);
            }
        }

        // Clearing first stops repeated UpdateData calls from stacking handlers, so one click
        // shows the info once.
        clickButton.onClick.Clear();
        
        clickButton.onClick.Add( new EventDelegate(
            delegate () {
                ShowLockInfo();
            }
        ));
    }

    #endregion implement

    /// <summary>
    /// 잠긴 상태에서 설명을 보여주는 함수
    /// </summary>
    public void ShowLockInfo()
    {
        if (null != disableInfo)
        {
            disableInfo.ShowInfo();
        }
    }
}
