/*
 * Shows an idle PvP box: its full cooldown, box name, league name, and whether the ad upgrade
 * button applies. If the user has a new box and this is the last one received, it hides the UI
 * root, plays the clip for the box's slot, and shows the UI again when the clip ends. The context
 * menu entries play clips 0 to 2 by hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = MafiaDebug.Debug;

public class PvpBoxIdleStatus : PvpBoxStatus
{
    public UILabel labelTime;
    public Animation boxAnimation;
    public GameObject objectUIRoot;
    public UILabel labelLeagueName;

    public UILabel labelBoxName;
    public GameObject objectAdUpgrade;

    private List<AnimationClip> _boxAnimationClips;
    /// <summary>
    /// The list is built on first use from boxAnimation's clips in iteration order, and it is
    /// indexed by slot.
    /// </summary>
    private List<AnimationClip> BoxAnimationClips
    {
        get
        {
            if(null == _boxAnimationClips)
            {
                _boxAnimationClips = new List<AnimationClip>();
                foreach (AnimationState clip in boxAnimation)
                {
                    _boxAnimationClips.Add(clip.clip);
                }
            }

            return _boxAnimationClips;
        }
    }

    public override void UpdatePvpBox(MasterData.WasObject_LeaguePvPBox pvpBox)
    {
        var box = pvpBox.MasterData;
        if(box == null)
        {
            Debug.LogErrorFormat("PvpBoxIdleStatus - Invalid pvp box {0}", pvpBox.league_pvp_box_master_id);
            labelTime.text = "Invalid box";
            return;
        }
        
        // Cooltime is read as seconds: 5400 gives a span of 1 hour 30 minutes.
        var time = new System.TimeSpan(0, 0, box.Cooltime);
        labelTime.text = PluginUtil.TimeToString(time, 2);

        var league = MasterTable.Instance.GetMasterLeagueInfo(box.LeagueID);
        if (league == null)
        {
            Debug.LogErrorFormat("PvpBoxIdleStatus - Invalid pvp box leagueInfo pvpbox:{0} league:{1}", pvpBox.league_pvp_box_master_id, box.LeagueID);
            // Returning here leaves the name labels and the ad button as they were.
            return;
        }

        if(LocalUserData.Instance.has_new_pvp_box && LocalUserData.Instance.CheckLastPvPBox(pvpBox))
        {
            // Slots start at 1, so slot 1 plays clip 0. The flag is then cleared so the animation
            // plays once.
            StartCoroutine(_PlayAnim(pvpBox.league_pvp_box_slot - 1));
            LocalUserData.Instance.has_new_pvp_box = false;
        }

        boxIconObject.transform.localScale = boxScale;
        labelBoxName.text = box.GetBoxName();
        labelLeagueName.text = league.LocalLeagueName;

        // The ad upgrade shows only while this box has ad upgrades left and an ad is available.
        objectAdUpgrade.SetActive(pvpBox.league_pvp_box_upgrade_ad_count > 0 && ADManager.Instance.CheckAdvertisement(AdRewardType.BOX_UPGRADE));
    }

    IEnumerator _PlayAnim(uint animIdx)
    {
        objectUIRoot.SetActive(false);
        // Each yield waits one frame between hiding the UI, setting the clip and playing it.
        yield return null;
        boxAnimation.clip = BoxAnimationClips[(int)animIdx];
        yield return null;
        boxAnimation.Play();
        yield return new WaitForSeconds(BoxAnimationClips[(int)animIdx].length);
        boxAnimation.clip = null;
        objectUIRoot.SetActive(true);
    }

    [ContextMenu("PlayAnim1")]
    public void PlayAnim1()
    {
        StartCoroutine(_PlayAnim(0));
    }

    [ContextMenu("PlayAnim2")]
    public void PlayAnim2()
    {
        StartCoroutine(_PlayAnim(1));
    }

    [ContextMenu("PlayAnim3")]
    public void PlayAnim3()
    {
        StartCoroutine(_PlayAnim(2));
    }
}
