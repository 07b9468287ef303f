/*
 * LoggedIn prepares a user with one gun at the given level, no characters or talents, and the
 * given tutorial records. It also sets the tutorial manager's active flag, the story progress and
 * a notice-board scene controller. Each test loads the notice board until the first agit scene. It
 * then reads the tutorial ids from the START_TUTORIAL and END_TUTORIAL requests.
 */
using System.Collections.Generic;
using MasterData;
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The notice board's tutorial sync and forced onboarding before the lobby.</summary>
	public class BootTutorial
	{
		static List<int> Ids(WasServer server, WASPacket.WASAPI api)
		{
			return server.RequestsOf(api).ConvertAll(r => (int)r["tutorial_master_id"]);
		}

		static void LoggedIn(bool tutorialActive, uint gunLevel, params TutorialInfo[] tutorials)
		{
			BootWorld.Begin();
			Singleton<CEO>.Instance.UpdateSetting();
			Game.EmptyMasterTable();
			BootWorld.TutorialAssets();
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.gun = new[] { new WAS_GunInfo { gun_master_id = 1, gun_level = gunLevel } };
			user.character = new WASObject_CharacterInfo[0];
			user.talent = new WASObject_Talent[0];
			user.tutorialInfo = tutorials;
			Singleton<TutorialManager>.Instance.TutorialActive = tutorialActive;
			Singleton<TutorialManager>.Instance.Init();
			Singleton<ScenarioManager>.Instance.InitStoryInfo(new[] { new WASObject_Story { story_difficulty = 1, story_chapter = 2, story_spot = 1 } });
			BootWorld.SceneHolds("NoticeBoard", () => new GameObject("NoticeBoardSceneController").AddComponent<NoticeBoardSceneController>());
		}

		static TutorialInfo Tutorial(TutorialID id, TutorialState state)
		{
			return new TutorialInfo { tutorial_master_id = (uint)id, tutorial_status = (uint)state };
		}

		[Fact]
		public void NoticeBoardClearsTheOpenTutorialsAndLoadsTheAgit()
		{
			LoggedIn(false, 1, Tutorial(TutorialID.BATTLE_01, TutorialState.CLEAR), Tutorial(TutorialID.BATTLE_02, TutorialState.PLAYING));
			using (WasServer server = new WasServer())
			{
				Singleton<CEO>.Instance.LoadNoticeBoard(GAME_ZONE_TYPE.NoticeBoard);
				Game.RunUntil(() => BootWorld.ActiveScene == "Agit1", 3000);

				List<int> notCleared = new List<int>();
				// Every id from BATTLE_02 up to COUNT must be ended. The start list skips
				// BATTLE_02, which is already PLAYING, through GetRange from index 1. BATTLE_01 is
				// CLEAR and appears in neither list.
				for (int id = (int)TutorialID.BATTLE_02; id < (int)TutorialID.COUNT; id++)
					notCleared.Add(id);
				Assert.Equal(notCleared.GetRange(1, notCleared.Count - 1), Ids(server, WASPacket.WASAPI.START_TUTORIAL));
				Assert.Equal(notCleared, Ids(server, WASPacket.WASAPI.END_TUTORIAL));
			}
		}

		[Theory]
		[InlineData(1u)]
		[InlineData(2u)]
		public void UpgradedGunCountsAsTheArmoryTutorialDone(uint gunLevel)
		{
			LoggedIn(true, gunLevel);
			using (WasServer server = new WasServer())
			{
				Singleton<CEO>.Instance.LoadNoticeBoard(GAME_ZONE_TYPE.NoticeBoard);
				Game.RunUntil(() => BootWorld.ActiveScene == "Agit1", 3000);

				// A gun above level 1 makes ARMORY both started and ended; at level 1 nothing is
				// sent.
				List<int> armory = gunLevel > 1 ? new List<int> { (int)TutorialID.ARMORY } : new List<int>();
				Assert.Equal(armory, Ids(server, WASPacket.WASAPI.START_TUTORIAL));
				Assert.Equal(armory, Ids(server, WASPacket.WASAPI.END_TUTORIAL));
			}
		}
	}
}
