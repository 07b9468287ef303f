/*
 * Plays a victory animation whose prefab is chosen by the user player's first shooter name. Time
 * is then frozen, and the game returns to the lobby once the popup finishes closing.
 */
using Singleton;
using UnityEngine;

public class VictoryPopup : PopupBase
{
	public override void OnOpenEnter(object data, System.Action callback)
	{
		base.OnOpenEnter(data, callback);
		_ShowVictory();
	}

	public override void OnCloseEnd()
	{
		Quit();
	}

	private void _ShowVictory()
	{
		MAFIA.Player userPlayer = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		GameObject result = null;
		// The prefab name is "Victory_" plus the shooter's name, loaded from the "ui__battle"
		// bundle.
		string battlePrefabName = MAFIA.PathGetter.GetBattlePrefabName("Victory_" + userPlayer.playerInfo.shooters[0].shooterBaseInfo.name);
		GameObject asset = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("ui__battle", battlePrefabName, LoadedAssetType.Primary);
		result = Object.Instantiate(asset);
		result.transform.parent = base.transform;
		PluginUtil.InitLocalTransform(result.transform);
		SpineAnimationController spineController = result.GetComponent<SpineAnimationController>();
		spineController.Init();
		spineController.Play();
		_Stop();
	}

	public void _Stop()
	{
		// Sets the time scale to zero right after the animation starts.
		Singleton<TimeManager>.Instance.SetTimeScale(0f, 0f);
	}

	public void Quit()
	{
		Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
	}
}
