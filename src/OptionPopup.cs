/*
 * Each slider or toggle handler writes its control's value straight into the Option singleton. The
 * two volume handlers also push the value to SoundManager, so the new volume applies while the
 * popup is still open. OnOpenEnter first copies Option into the controls, so the popup opens on
 * the stored values. The handlers never save; only OnDisable does.
 */
using System;
using Singleton;

/// <summary>
/// Lobby settings. Changes go to Option at once and are saved when the popup is disabled, which
/// covers every way of closing it.
/// </summary>
public class OptionPopup : PopupBase
{
	public UISlider backgroundSlider;
	public UISlider fxSlider;

	public UILabel bgmVolumeLabel;
	public UILabel fxVolumeLabel;

	public UIToggle vibrationToggle;
	public UIToggle friendlyBattleToggle;
	public UIToggle safeBatteryToggle;
	public UIToggle fpsToggle;

	public void OnDisable()
	{
		Singleton<Option>.Instance.Save();
	}

	public override void OnOpenEnter(object data, Action callback)
	{
		// _UpdateUI runs before the base open, so the controls already hold Option's values when
		// the popup appears.
		_UpdateUI();
		base.OnOpenEnter(data, callback);
	}

	void _UpdateUI()
	{
		backgroundSlider.value = Singleton<Option>.Instance.bgmVolume;
		fxSlider.value = Singleton<Option>.Instance.sfxVolume;
		// Volumes run 0..1 on the slider, and the label shows them as a rounded percent, e.g.
		// 0.456 shows as 46.
		bgmVolumeLabel.text = UnityEngine.Mathf.RoundToInt(Singleton<Option>.Instance.bgmVolume * 100f).ToString();
		fxVolumeLabel.text = UnityEngine.Mathf.RoundToInt(Singleton<Option>.Instance.sfxVolume * 100f).ToString();

		vibrationToggle.value = Singleton<Option>.Instance.enableVibration;
		friendlyBattleToggle.value = Singleton<Option>.Instance.enableFriendlyBattle;
		safeBatteryToggle.value = Singleton<Option>.Instance.enableSafeBattery;
		fpsToggle.value = Singleton<Option>.Instance.showFPS;
	}

	public void SetBGMVolume()
	{
		Singleton<Option>.Instance.bgmVolume = backgroundSlider.value;
		bgmVolumeLabel.text = UnityEngine.Mathf.RoundToInt(backgroundSlider.value * 100f).ToString();
		// BGM volume is applied twice, to the bgm_vol category and to the BGM object itself; SFX
		// below only gets the category call.
		Singleton<SoundManager>.Instance.SetVolume(MAFIA.SOUND_CATEGORY.bgm_vol, backgroundSlider.value);
		Singleton<SoundManager>.Instance.BGM.SetVolume(backgroundSlider.value);
	}

	public void SetSFXVolume()
	{
		Singleton<Option>.Instance.sfxVolume = fxSlider.value;
		fxVolumeLabel.text = UnityEngine.Mathf.RoundToInt(fxSlider.value * 100f).ToString();
		Singleton<SoundManager>.Instance.SetVolume(MAFIA.SOUND_CATEGORY.sfx_vol, fxSlider.value);
	}

	public void UpdateVibration()
	{
		Singleton<Option>.Instance.enableVibration = vibrationToggle.value;
	}

	public void UpdateFriendlyBattle()
	{
		Singleton<Option>.Instance.enableFriendlyBattle = friendlyBattleToggle.value;
	}

	public void UpdateSafeBattery()
	{
		Singleton<Option>.Instance.enableSafeBattery = safeBatteryToggle.value;
	}

	public void UpdateFPS()
	{
		// FPS goes through Option.UpdateFPS instead of a plain field write like the other toggles.
		Singleton<Option>.Instance.UpdateFPS(fpsToggle.value);
	}

	public void OpenScreenResolution()
	{
		PopupManager.Open<ScreenResolutionSelectPopup>();
	}

	public void OpenDataManagement()
	{
		PopupManager.Open<GdprDataManagementPopup>();
	}
}
