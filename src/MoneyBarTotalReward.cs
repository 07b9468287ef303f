/*
 * Lights a reward indicator when any reward box is ready to open. A list of checks is built once,
 * then run on enable and on each RadioStation total reward update while enabled. The first check
 * that passes sets grade 1 and shows the effect. If none pass, the grade goes to 0 and the effect
 * hides. The button opens TotalRewardPopup.
 */
using BeaconTool;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoneyBarTotalReward : MonoBehaviour
{
    public SpriteGradeArray spriteGradeArray;
    public GameObject objectEffect;

    /// <summary>
    /// Built once and kept across enable cycles. Order only decides which passing check ends the
    /// scan.
    /// </summary>
    private List<Func<bool>> rewardChecker;

    private void OnEnable()
    {
        _InitChecker();
        _CheckReward();

        RadioStation.OnUpdateTotalReward += _CheckReward;
    }

    private void OnDisable()
    {
        RadioStation.OnUpdateTotalReward -= _CheckReward;
    }

    private void _InitChecker()
    {
        // Later enables skip the rebuild, so checks are never added twice.
        if ( rewardChecker != null )
            return;

        rewardChecker = new List<Func<bool>>();

        // 스타 상자
        rewardChecker.Add( _hasStarBoxReward );

        // 무료 상자
        rewardChecker.Add( _hasFreeBoxReward );

        // 스토리 상자
        rewardChecker.Add( _hasStoryBoxReward );

        // PVP 상자
        rewardChecker.Add( _hasPvpBoxReward );
    }

    private void _CheckReward()
    {
        for ( int i = 0; i < rewardChecker.Count; i++ )
        {
            if ( rewardChecker[i].Invoke() == true )
            {
                spriteGradeArray.SetGrade( 1 );
                objectEffect.SetActive( true );
                // One ready box is enough to light the indicator, so the scan stops here.
                return;
            }
        }

        spriteGradeArray.SetGrade( 0 );
        objectEffect.SetActive( false );
    }

    private bool _hasStarBoxReward()
    {
        // Ready once the star count reaches the open threshold; for example, 10 stars against a
        // threshold of 10 counts.
        return Singleton.Singleton<LocalUserData>.Instance.league_star_box.league_star_box_star_count >= Singleton.Singleton<GlobalValue>.Instance.league_star_box_open_star_count;
    }

    private bool _hasFreeBoxReward()
    {
        // Ready whenever the free box is not in its waiting period.
        return ! Singleton.Singleton<LocalUserData>.Instance.IsWaitingFreeBox();
    }

    private bool _hasStoryBoxReward()
    {
        // Needs at least one scenario star and the story box wait to be over.
        return ( 0 < Singleton.Singleton<ScenarioManager>.Instance.StarCount && ! StoryBoxUI.IsWaitTime() );
    }

    private bool _hasPvpBoxReward()
    {
        return Singleton.Singleton<LocalUserData>.Instance.HasOpenablePvPBox();
    }

    // Button 설정.
    public void ShowTotalRewardUI()
    {
        PopupManager.Open<TotalRewardPopup>();
    }
}
