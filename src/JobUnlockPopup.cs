/*
 * Shows the name and art of a newly unlocked job, taking the job slot id from the guide entry's
 * TitleID.
 */
using System.Linq;
using MAFIA;
using UnityEngine;

public class JobUnlockPopup : PopupBase
{
    public UITexture JobIcon;
    public UILabel JobName;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        var content = (MasterData.MasterContentsGuide)data;
        // int.Parse throws on a non-numeric TitleID, and Single throws unless exactly one job info
        // has that slot id.
        var jobSlotID = int.Parse(content.TitleID);
        var job = Singleton<LocalUserData>.Instance.jobInfos.Single(x => x.job_slot_master_id == jobSlotID);
        if (job != null)
        {
            var masterJob = MasterTable.Instance.GetMasterJobBackgroundInfo(job.job_background_master_id);
            if (null != masterJob)
            {
                this.JobName.text = masterJob.LocalJobTitle;
                this.JobIcon.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(masterJob.Art_AssetBundleName, masterJob.Art, LoadedAssetType.Shared);
            }
        }
        base.OnOpenEnter(data, callback);
    }
}
