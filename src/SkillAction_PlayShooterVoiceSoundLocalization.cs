/*
 * Plays a per-character voice clip once when the skill state starts, then ends the state at once
 * if a success state follows. The clip is chosen by matching the owner's main shooter character ID
 * against the soundSet entries and is loaded from a localization asset bundle. The shooter and the
 * clip are cached on first use. Playback happens only when the owning player is the controlled
 * target.
 */
using System;
using UnityEngine;
using MAFIA;

[Serializable]
public class ShooterTypeViceData
{
    /// <summary>
    /// Matched against the main shooter's shooterBaseInfo.characterID; the first entry with an
    /// equal ID wins.
    /// </summary>
    public uint characterID;
    public string bundleName;
    public string assetName;
}

/// <summary>
/// 스킬 특화 행동 : 스킬 고유의 보이스 플레이.
/// </summary>
public class SkillAction_PlayShooterVoiceSoundLocalization : SkillStateBase
{
    #region Unity Editor Data

    /// <summary>
    /// 대상이 유저만 플레이어도 하는옵션.
    /// </summary>
    public bool userOnly = false;

    /// <summary>
    /// 사운드.
    /// </summary>
    public ShooterTypeViceData[] soundSet;
    #endregion

    #region Member Variable

    private ShooterBase _myShooter;
	private AudioClip _voiceClip;

    #endregion

    #region Member Function

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();

        //사운드 플레이.
        _PlaySound();

        //음성 끌나는 타입이면 바로 종료.
        if (nextState_success != null)
        {
            EndState();
        }
    }

    /// <summary>
    /// 사운드 플레이.
    /// </summary>
    protected void _PlaySound()
    {
        // Returns before any clip lookup, so _myShooter stays unset for players that are not the
        // controlled target.
        if (!OwnerBehaviour.OwnerHolder.OwnerPlayer.playerInfo.playerData.controlledTarget)
            return;
		// A null result is not cached, so a character with no matching entry is looked up again on
		// every start.
		if (_voiceClip == null)
			_voiceClip = _GetClip ();
		
		if (_voiceClip != null && _myShooter != null) {
			_myShooter.mafiaAnimator.soundAudio.PlayOneShot (_voiceClip);
		}
    }

    private AudioClip _GetClip()
    {
        if (soundSet == null)
            return null;
        AudioClip selectClip = null;
        if (_myShooter == null)
        {
            _myShooter = OwnerBehaviour.OwnerHolder.OwnerPlayer.GetMainShooter();
        }
            
        for (int i = 0; i < soundSet.Length;i++)
        {
            if (soundSet[i].characterID == _myShooter.shooterBaseInfo.characterID)
            {
                selectClip = Singleton<ResourceManager>.Instance.LoadAssetFromLocalizationAssetBundle<UnityEngine.AudioClip>(soundSet[i].bundleName, soundSet[i].assetName);
                break;
            }
        }
        return selectClip;
    }

    #endregion
}
