/*
 * Checks the family battle entry path: the lobby menu button switches the scene type to the family
 * battle map through the temporary loading scene. A map scene controller made afterwards sets the
 * family battle zone and opens the scene popup, with its own map camera passed as the popup's
 * data.
 */
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class BattleFamilyMapTests
	{
		[Fact]
		public void TheFamilyBattleButtonLoadsTheMapSceneWhichOpensTheMapViewerOnItsCamera()
		{
			using (BattleWorld world = new BattleWorld())
			{
				Prefab.Make<LobbyMenuPopup>().OnFamilyBattle();
				Game.Frames(2);
				Assert.Equal(SCENE_TYPE.SCENE_FAMILYBATTLEMAP, mfSceneManager.Instance.nowScene);
				Assert.Equal("TempLoadingScene", SceneManager.GetActiveScene().name);
				Assert.Equal("FamilyBattleMap", mfSceneManager.Instance.sceneChangeData.loadSceneName);

				FamilyBattleMapSceneController controller = Prefab.Make<FamilyBattleMapSceneController>(null, true);
				Game.Frames(1);

				Assert.Equal(GAME_ZONE_TYPE.FamilyBattle, mfSceneManager.Instance.nowZone);
				int open = world.Popups.IndexOf("FamilyBattleScenePopup");
				Assert.True(open >= 0);
				Assert.Same(controller.familyBattleMapCamera, world.PopupData[open]);
			}
		}
	}
}
