/*
 * Asks for a store review. The never-again button appears only from the second showing on, since
 * each open clears the first-review flag. A good answer opens the store page and sets
 * NeverAgainReviewFlag; a poor one opens a mail draft whose address depends on the build type.
 */
using MafiaDebug;
using UnityEngine;

public class PelvedexReviewPopup : PopupBase
{
    public GameObject NeverAgainBtn;
    
    public override void OnOpenEnter(object data, System.Action callback)
    {
        // Defaults to true, so the very first open hides the never-again button.
        bool Isfirst = MafiaPlayerPrefs.GetBool("IsFirstReview", true);
        NeverAgainBtn.SetActive(!Isfirst);
        
        MafiaPlayerPrefs.SetBool("IsFirstReview", false);
        base.OnOpenEnter(data, callback);
    }

    public void OnNeverSeenAgain()
    {
        MafiaPlayerPrefs.SetBool("NeverAgainReviewFlag", true);
        base.Close();
    }

    public void OnNotGood()
    {
		if( Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.JP)
			Application.OpenURL("mailto:help@support.example?subject=" + Localization.Get("reviewmail_title") + "&body=NickName : ");
		else
            Application.OpenURL("mailto:feedback@support.example?subject=" + Localization.Get("reviewmail_title") + "&body=NickName : ");
        base.Close();
    }

    public void OnGood()
    {
        Application.OpenURL(string.Format("market://details?id={0}", Application.identifier));
        MafiaPlayerPrefs.SetBool("NeverAgainReviewFlag", true);
        base.Close();
    }
}
