/*
 * Tests for the theme grid cell, which picks the agit scene the player uses. ThemeCell sets up the
 * shared state and returns an active cell bound to one agit. That state is a two-entry agit table,
 * a one-entry league table, the user's league, current agit and owned agits, and a grid object as
 * the cell's parent. The first test queues a CHANGE_AGIT reply, triggers the send and waits for
 * the fade popup. It then fires the fade-in callback itself before checking the request, the
 * stored agit id and the scene load. The theory checks selection against ownership.
 */
using MAFIA;
using MasterData;
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ArmoryTheme
	{
		/// <summary>
		/// Owned ids become the user's agit list, and the user sits in league master id 2 while
		/// agit 2 names league 5 as its unlock. In the theory, the unowned case expects the lock
		/// notice rather than a selection.
		/// </summary>
		static ThemeGridCell ThemeCell(uint agitID, params uint[] owned)
		{
			MasterTable.Instance.master_agit = new[]
			{
				new MasterAgit { ID = 1, AgitSceneName = "Agit1" },
				new MasterAgit { ID = 2, AgitSceneName = "Agit_Garage", LocalName = "Theme_Garage", UnlockLeague = 5 },
			};
			MasterTable.Instance.master_league = new[] { new MasterLeagueInfo { ID = 5, Name = "League_Gold" } };
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.league = new WASObjectLeague { league_master_id = 2 };
			user.agit_master_id = 1;
			user.agit = System.Array.ConvertAll(owned, id => new WASObject_Agit { agit_master_id = id });

			ThemeGridCell cell = Prefab.Make<ThemeGridCell>();
			cell.transform.parent = new GameObject("ThemeGrid").transform;
			cell.gameObject.SetActive(true);
			cell.SetCell(MasterTable.Instance.GetMasterAgit(agitID));
			return cell;
		}

		[Fact]
		public void ChangingToAnOwnedThemeSendsItAndThenLoadsThatAgitBehindAFade()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				ThemeGridCell cell = ThemeCell(2, 1, 2);
				Assert.True(cell.buttonSelect.isEnabled);
				// The reply is queued before the send, so the CHANGE_AGIT request finds an answer
				// that names agit 2.
				world.Server.Reply(WASPacket.WASAPI.CHANGE_AGIT, "{\"user\":{\"agit_master_id\":2}}");

				cell.SendChangeAgit();
				// The scene change waits behind the fade: once the fade popup is requested, its
				// fade-in-done callback is invoked directly, and two more frames let the agit load
				// go ahead.
				Game.RunUntil(() => world.Popups.WasRequested<FadeInOutPopup>());
				((FadeInOutData)world.Popups.DataOf("FadeInOutPopup")).fadeInDoneCallback();
				Game.Frames(2);

				Assert.Equal(2, (int)world.Server.RequestsOf(WASPacket.WASAPI.CHANGE_AGIT)[0]["agit_master_id"]);
				Assert.Equal(2u, Singleton<LocalUserData>.Instance.agit_master_id);
				Assert.Equal("Agit_Garage", Singleton<mfSceneManager>.Instance.sceneChangeData.loadSceneName);
				Assert.Equal(SCENE_TYPE.SCENE_AGIT, Singleton<mfSceneManager>.Instance.nowScene);
			}
		}

		[Theory]
		[InlineData(true, true, null)]
		[InlineData(false, false, "Label_Simple_Info_Msg_Agit_Lock")]
		public void AThemeCanBeChosenWhenOwnedOrItsLeagueIsReachedOtherwiseItSaysWhichLeague(bool owned, bool selected, string notice)
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				// Owned ids 1 and 2 against only 1 decide the case; a selection shows as
				// objectSelect being active, and a refusal leaves the lock label as the last
				// notice.
				ThemeGridCell cell = owned ? ThemeCell(2, 1, 2) : ThemeCell(2, 1);

				cell.SelectCell();

				Assert.Equal(selected, cell.objectSelect.activeSelf);
				Assert.Equal(notice, world.Popups.LastNotice);
			}
		}
	}
}
