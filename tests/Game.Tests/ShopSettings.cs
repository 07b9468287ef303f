/*
 * Drives the settings screens through prefabs and a frame-stepping helper, then checks what each
 * screen leaves behind: options kept for the next start, the language-change flow and its server
 * request, the social buttons, and the exit-popup host for each build type. Each test starts with
 * Game.Reset so state from an earlier test cannot leak in.
 */
using MAFIA;
using Singleton;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class ShopSettings
	{
		// The options object of the scene, made again as at the next start.
		static Option OptionsAtNextStart()
		{
			// Destroying the current object makes Prefab.Make build a fresh one, so the asserts
			// read stored values rather than in-memory state.
			Object.DestroyImmediate(Object.FindObjectOfType<Option>().gameObject);
			return Prefab.Make<Option>(null, true);
		}

		[Fact]
		public void OptionsChangedInTheSettingsAreKeptForTheNextStart()
		{
			Game.Reset();
			using (Popups screen = new Popups(Prefab.Make<OptionPopup>()))
			{
				Prefab.Make<MoneyBar>().OpenOptionUI();
				Game.RunUntil(() => screen.Opened<OptionPopup>() != null);
				OptionPopup options = screen.Opened<OptionPopup>();
				// Before any change the music label shows the default of 100.
				Assert.Equal("100", options.bgmVolumeLabel.text);

				// Each control's value is set before its handler is called, because the handler
				// reads the control.
				options.backgroundSlider.value = 0.4f;
				options.SetBGMVolume();
				options.fxSlider.value = 0.25f;
				options.SetSFXVolume();
				options.vibrationToggle.value = false;
				options.UpdateVibration();
				options.fpsToggle.value = true;
				options.UpdateFPS();
				// Aim type has no control in the popup, so it is set on the singleton directly.
				Singleton<Option>.Instance.aimType = Option.AimType.Tilt;
				options.Close();
				// Waits until the popup is both unregistered and deactivated, so closing has fully
				// finished before anything is read.
				Game.RunUntil(() => screen.Opened<OptionPopup>() == null && !options.gameObject.activeSelf);

				// The label shows the slider as a percentage: 0.4 shows as "40".
				Assert.Equal("40", options.bgmVolumeLabel.text);
				Option next = OptionsAtNextStart();
				Assert.Equal(0.4f, next.bgmVolume);
				Assert.Equal(0.25f, next.sfxVolume);
				Assert.False(next.enableVibration);
				Assert.True(next.showFPS);
				Assert.True(next.objectFPS.activeSelf);
				Assert.Equal(Option.AimType.Tilt, next.aimType);
			}
		}

		[Theory]
		[InlineData(LOCAL_MAFIA_LANGUAGE.Korean, -1, "ko")]
		[InlineData(LOCAL_MAFIA_LANGUAGE.Japanese, (int)LOCAL_MAFIA_LANGUAGE.Korean, "en")]
		[InlineData(LOCAL_MAFIA_LANGUAGE.Japanese, (int)LOCAL_MAFIA_LANGUAGE.Japanese, null)]
		public void ANewLanguageIsConfirmedToldToTheServerAndTakesEffectOnRestart(LOCAL_MAFIA_LANGUAGE chosen, int stored, string sent)
		{
			Game.Reset();
			// A stored value of -1 means no language preference is saved before the popup runs.
			if (stored >= 0)
				MafiaPlayerPrefs.SetInt("LocalLanguageType", stored);
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				Prefab.Make<LanguageSelectPopup>().SelectLanguage(chosen);
				// A null expected value marks the row where the chosen language equals the stored
				// one: within 5 frames there is no confirmation popup and no request.
				if (sent == null)
				{
					Game.Frames(5);
					Assert.Null(screen.LastInfo);
					Assert.Empty(server.Requests);
					return;
				}
				Assert.Equal("Label_Restart_Info_Desc", screen.LastInfo.infoText);
				// Presses the first button of the info popup, confirming the restart.
				screen.LastInfo.btn1CallBack();
				Game.RunUntil(() => SceneManager.GetActiveScene().name == CEO.RestartSceneName);

				Assert.Equal(sent, (string)server.RequestsOf(WASPacket.WASAPI.CHANGE_LANGUAGE)[0]["language"]);
				Assert.Equal((int)chosen, MafiaPlayerPrefs.GetInt("LocalLanguageType", -1));
				Assert.True(Singleton<CEO>.Instance.simpleRestart);
			}
		}

		[Fact]
		public void AchievementsAndLeaderboardsAskForSignInWhichStaysOut()
		{
			Game.Reset();
			Singleton<PlatformManager>.Instance.CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);
			PlatformSocialSelector social = Prefab.Make<PlatformSocialSelector>();
			// Two choice objects are made: index 0 is used as Google, index 1 as Game Center.
			Prefab.Choices(social.selector, 2);
			GameObject google = social.selector.Objs[0];
			GameObject gameCenter = social.selector.Objs[1];

			social.gameObject.SetActive(true);
			social.ShowAchimentUI();
			social.ShowLeaderboardUI();
			Game.Frames(3);

			Assert.True(google.activeSelf);
			Assert.False(gameCenter.activeSelf);
			Assert.False(Singleton<PlatformManager>.Instance.IsPlatformLoggedin());
			Assert.False(Social.localUser.authenticated);
		}

		[Fact]
		public void TheLiveBuildAsksTheLiveHostForTheExitPopupAndInternalQaTheTestHost()
		{
			Game.Reset();
			Assert.StartsWith("http://endingpopup.", new PelvedexExitService().GetURL);

			// A new service instance is made after the build type changes, and its URL then uses
			// the other host.
			Singleton<BuildManager>.Instance.MafiaBuildType = BuildManager.BuildType.INTA_QA;
			Assert.StartsWith("http://ts-endingpopup.", new PelvedexExitService().GetURL);
		}
	}
}
