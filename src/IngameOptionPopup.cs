/*
 * Binds the in-battle settings controls to the shared Option singleton. Opening copies stored
 * values into the sliders and toggles, each control's change handler writes its value back and
 * applies it at once, and disabling the popup saves the options. It also offers leaving the
 * battle, shown only in story and sponsor PVE battles.
 */
using UnityEngine;

using MAFIA;
using MafiaPacket;
using MafiaDebug;
using Singleton;

public class IngameOptionPopup : PopupBase
{
	public UISlider sensitivitySlider;
	public UISlider zoomSensitivitySlider;
	public UISlider backgroundSlider;
	public UISlider fxSlider;

	public UILabel sensitivityLabel;
	public UILabel zoomSensitivityLabel;
	public UILabel bgmVolumeLabel;
	public UILabel fxVolumeLabel;

	public UIToggle emoticonToggle;
	public UIToggle vibrationToggle;

	public UIGrid settingGrid;
	public UIWidget gridBackGround;

	public GameObject vibrationToggleObject;
	public GameObject exitGameButton;

	/// <summary>
	/// Saves on every disable, so changes persist however the popup is closed.
	/// </summary>
	public void OnDisable()
	{
		Singleton<Option>.Instance.Save();
	}

	public override void OnOpenEnter(object data, System.Action callback)
	{
		_UpdateUI();
		base.OnOpenEnter(data, callback);
	}

	void _UpdateUI()
	{
		// Sensitivities are stored on a 0 to 100 scale while the sliders run from 0 to 1, so a
		// stored 50 shows as 0.5.
		sensitivitySlider.value = Singleton<Option>.Instance.Sensitivity / 100f;
		zoomSensitivitySlider.value = Singleton<Option>.Instance.ZoomSensitivity / 100f;
		backgroundSlider.value = Singleton<Option>.Instance.bgmVolume;
		fxSlider.value = Singleton<Option>.Instance.sfxVolume;
		vibrationToggle.value = Singleton<Option>.Instance.enableVibration;
		emoticonToggle.value = Singleton<Option>.Instance.enableEmoticon;

		if(Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleType == BattleType.PVE_Story
			|| Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleType == BattleType.PVE_Sponsor)
		{
			exitGameButton.SetActive(true);
		}
		else
			exitGameButton.SetActive(false);
		// Repositions the grid after the exit button is toggled, so the layout reflects whether
		// that button is shown.
		settingGrid.Reposition();
	}

	public void SetSensitivity()
	{
		// The stored value is clamped to at least 10 while the label shows the raw slider, so a
		// slider at 0.05 stores 10 but displays 5.
		Singleton<Option>.Instance.Sensitivity = Mathf.Clamp(sensitivitySlider.value, 0.1f, 1f) * 100;
		sensitivityLabel.text = Mathf.RoundToInt(sensitivitySlider.value * 100f).ToString();
	}
	public void SetZoomSensitivity()
	{
		Singleton<Option>.Instance.ZoomSensitivity = Mathf.Clamp(zoomSensitivitySlider.value, 0.1f, 1f) * 100;
		zoomSensitivityLabel.text = Mathf.RoundToInt(zoomSensitivitySlider.value * 100f).ToString();
	}
	public void SetBGMVloume()
	{
		Singleton<Option>.Instance.bgmVolume = backgroundSlider.value;
		bgmVolumeLabel.text = Mathf.RoundToInt(backgroundSlider.value * 100f).ToString();
		// Sets both the category volume and the BGM player's own volume, so the music already
		// playing changes too.
		Singleton<SoundManager>.Instance.SetVolume (SOUND_CATEGORY.bgm_vol, backgroundSlider.value);
		Singleton<SoundManager>.Instance.BGM.SetVolume (backgroundSlider.value);
	}
	public void SetSFXVolume()
	{
		Singleton<Option>.Instance.sfxVolume = fxSlider.value;
		fxVolumeLabel.text = Mathf.RoundToInt(fxSlider.value * 100f).ToString();
		Singleton<SoundManager>.Instance.SetVolume (SOUND_CATEGORY.sfx_vol, fxSlider.value);
	}

	public void UpdateVibration()
	{
		Singleton<Option>.Instance.enableVibration = vibrationToggle.value;
	}

	public void UpdateEmoticon()
	{
		Singleton<Option>.Instance.enableEmoticon = emoticonToggle.value;
		Singleton<GameManager>.Instance.inGameUI.emojiManager.ShowUI(Singleton<Option>.Instance.enableEmoticon);
	}

	public void EndBattle()
	{
		// Ignored while a tutorial runs. Otherwise the battle is quit, a running scenario plays
		// its story ending, and the popup closes.
		if (Singleton<TutorialManager>.Instance.isPlaying)
			return;

		Singleton<GameManager>.Instance.BattleQuit();
		if (!Singleton<TutorialManager>.Instance.isPlaying
			&& Singleton<ScenarioManager>.Instance.IsPlaying)
		{
			Singleton<ScenarioManager>.Instance.PlayStoryEnd();
		}
		Close();
	}
}
