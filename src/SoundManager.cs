/*
 * Singleton that routes game audio through an AudioMixer. Volumes live in exposed mixer parameters
 * named after SOUND_CATEGORY values, converted between linear levels and decibels, and sources are
 * assigned to mixer groups by category. Start restores the saved SFX and BGM volumes, makes its
 * own AudioListener the active one and hands the "UI_Sound" group to NGUI. Clip playback is passed
 * on to the ReservedSFXSoundManager when one is assigned.
 */
using UnityEngine;
using System.Collections;
using Singleton;
using MafiaDebug;
using MAFIA;
using UnityEngine.Audio;

//***********************************
// SFX, BGM, 사운드, 성우 사운드를 출력
//***********************************
public class SoundManager : Singleton.Singleton<SoundManager>
{
	#region Var
	public AudioMixer mixer;
	public BGMManager BGM;
    public ReservedSFXSoundManager reservedSound;
    private AudioListener managerListener;
    private AudioListener nowListener;
    #endregion

    #region Unity 함수
    public override void OnDestroy()
    {
		mixer = null;
        reservedSound = null;
        managerListener = null;
        nowListener = null;
        base.OnDestroy();
    }
	#endregion

    #region Unity Monobehavior

    void Start()
	{
        managerListener = GetComponent<AudioListener>();
        SetAudioListener(managerListener);

        // The Option values are passed as fallbacks for when nothing was stored under these keys.
        float savePrefsSFXVol = MafiaPlayerPrefs.GetFloat("SFXVolume", Option.Instance.sfxVolume);
        float savePrefsBGMVol = MafiaPlayerPrefs.GetFloat("BGMVolume", Option.Instance.bgmVolume);
        SetVolume(SOUND_CATEGORY.sfx_vol, savePrefsSFXVol);
		SetVolume(SOUND_CATEGORY.bgm_vol, savePrefsBGMVol);
        NGUITools.soundManagerSfxGroup = GetSfxGroup("UI_Sound");
    }
    #endregion

    public AudioMixerGroup GetSfxGroup(string soundGroupName)
    {
        if (mixer == null)
            return null;

        // When several groups match, the first one is taken; no match gives null.
        AudioMixerGroup[] group = mixer.FindMatchingGroups(soundGroupName);
        if (group.Length == 0)
        {
            return null;
        }
        return group[0];
    }

    #region Unity 함수
    public void MuteSound(SOUND_CATEGORY category, float time)
    {
        // The fade always starts from level 1, not from the current volume, and runs over the
        // given number of real seconds.
        StartCoroutine(FadeInOut(category, false, time));
    }
    private IEnumerator FadeInOut(SOUND_CATEGORY category, bool fadeIn, float time)
    {
        float targetTime = time;
        // realtimeSinceStartup ignores timeScale, so the fade still advances while the game is
        // paused.
        float nowTime = Time.realtimeSinceStartup;
        float dt = 0;
        float soundVol = 1;
        float initVol = GetVolume(category);

        while (true)
        {
            dt = Time.realtimeSinceStartup - nowTime;
            // Once the elapsed time passes the duration, the end level is applied and the loop
            // ends, so the final level is exactly 0 or 1.
            if (time < dt)
            {
                soundVol = fadeIn ? 1 : 0;
                SetVolume(category, soundVol);
                break;
            }

            if (fadeIn)
            {
                soundVol = (dt / time);
            }
            else
            {
                // Example with time 2: at dt 0.5 the level is 1 - 0.25 = 0.75, which SetVolume
                // then turns into decibels.
                soundVol = 1.0f - (dt / time);
            }
            SetVolume(category, soundVol);
            yield return null;
        }
    }
	#endregion

	/// <summary>
	/// 이펙트 사운드 출력
	/// </summary>
	/// <param name="clip"></param>
	public void PlayEffSoundClip(AudioClip clip)
	{
		if (reservedSound != null)
		{
            reservedSound.PlayEffect(clip);
        }
    }

	/// <summary>
	/// 보이스 사운드 출력
	/// </summary>
	/// <param name="clip"></param>
	public void PlayVoiceSoundClip(AudioClip clip)
	{
		if (reservedSound != null)
		{
            reservedSound.PlayVoice(clip);
        }
    }

	/// <summary>
	/// voice clip을 JukeBox에서 재생한다.
	/// </summary>
	/// <param name="type"></param>
	public void PlayResevedClip(JukeBoxType type)
	{
        if (reservedSound != null)
        {
            reservedSound.PlayResevedClip(type);
        }
    }


	/// <summary>
	/// 사운드 전체 볼륨 설정
	/// </summary>
	public void SetVolume(SOUND_CATEGORY soundCategory, float vol)
    {
        if (mixer == null)
            return;

        float volume = vol;
        // The mixer parameter is in decibels, so the linear level is converted first; the
        // parameter name is the enum value's text, such as "sfx_vol".
        volume = Util.LinearToDecibel(volume);
        mixer.SetFloat(soundCategory.ToString(), volume);
    }

    /// <summary>
    /// 사운드 전체 볼륨 가져오기
    /// </summary>
    public float GetVolume(SOUND_CATEGORY soundCategory)
    {
        if (mixer == null)
            return 0;
        float vol = 0;
        // Reads the decibel value of the exposed parameter and converts it back to a linear level,
        // the inverse of SetVolume.
        mixer.GetFloat(soundCategory.ToString(), out vol);
        vol = Util.DecibelToLinear(vol);
        return vol;
    }

	public void SetGroup(SOUND_CATEGORY soundCategory, ref AudioSource source)
	{
		if (mixer == null)
			return;

        // Categories without a case keep the "BGM" group.
        string grp = "BGM";
		switch (soundCategory)
		{
			case SOUND_CATEGORY.bgm_vol:
				grp = "BGM";
				break;

			case SOUND_CATEGORY.sfx_vol:
				grp = "SFX";
				break;

			case SOUND_CATEGORY.gun_vol:
				grp = "Gun";
				break;

			case SOUND_CATEGORY.voice_vol:
				grp = "Voice";
				break;

			case SOUND_CATEGORY.effect_vol:
				grp = "Effect";
				break;

			default:
				break;
		}

		// 사운드 그룹 가져오기
		AudioMixerGroup[] group = mixer.FindMatchingGroups(grp);
		// With no matching group, the output group is cleared, so the source plays straight to the
		// listener instead of through the mixer.
		if(group.Length == 0)
		{
			source.outputAudioMixerGroup = null;
		}
		else
			source.outputAudioMixerGroup = group[0];
	}

	//********************************** 
	// Listener
	//********************************** 
	public void ResetAudioListener()
	{
		SetAudioListener(managerListener);
	}
	
	public void SetAudioListener(AudioListener listener)
	{
        if (listener == null)
            return;
		
		// Disable all listener
		AudioListener[] otherListeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
		if (otherListeners != null)
		{
			for (int i = 0; i < otherListeners.Length; i++)
			{
				otherListeners[i].enabled = false;
			}
		}
		
		nowListener = listener;
		nowListener.enabled = true;
	}
	
	public void UpdateManagerListener(bool enable = true)
	{
		// Only toggles the manager's own listener; the current nowListener is left as it is.
		managerListener.enabled = enable;
	}
}
