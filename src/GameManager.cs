/*
 * Acts as the battle-wide entry point. It owns a BattleSceneManagerHolder, made in Awake when none
 * is assigned, and most properties forward to that holder's manager, returning null, zero or NONE
 * when no manager is loaded. RadioStation duel events are handled only while the component is
 * enabled: a load start sets up the shared camera and an end stops it. Each frame Update passes
 * the delta time to the holder. Result data from the web server is parsed key by key into
 * NetworkRsvDataHolder, and Quit or ExitGame tear battle state down through the holder.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;
using MafiaPacket;
using MAFIA;
using Singleton;

public class GameManager : Singleton<GameManager>, PacketHandler
{
	public BattleFolders inGameFolders;

	public BattleSceneManagerHolder battleSceneManagerHolder;

	//직접 받은 입력으로 유닛 제어 대상을 잡기 위한 Path
	public string willLoadCarPathName;

	//메인 게임 카메라 State
	public InGameCameraManager cameraManager;
	//전투 결과를 받았는지 상태 체크 (세 사람이 다 받아야 전투 종료를 보낸다)
	public bool recievedGameResult;

	private Queue packetQueue = new Queue();



	public InputControllerBase battleShooterContoller
	{
		get
		{
			if (battleSceneManagerHolder == null || battleSceneManagerHolder.GetManager == null)
				return null;
			
			return battleSceneManagerHolder.GetManager.battleShooterContoller;
		}
	}

	public MAFIA.BattleState curState
	{
		get
		{
			return battleSceneManagerHolder.GetManager.battleState;
		}
	}

	public MAFIA.Player Me
	{
		get
		{
			return BattlePlayerManager.Instance.GetUserPlayer();
		}
	}

	public InGameUI inGameUI
	{
		get
		{
			if (battleSceneManagerHolder == null || battleSceneManagerHolder.GetManager == null)
				return null;
			return battleSceneManagerHolder.GetManager.inGameUI;
		}
		set
		{
			battleSceneManagerHolder.GetManager.inGameUI = value;
		}
	}

	public float timer
	{
		get
		{
			if (battleSceneManagerHolder == null || battleSceneManagerHolder.GetManager == null)
				return 0;
			return battleSceneManagerHolder.GetManager.timer;
		}
		set
		{
			battleSceneManagerHolder.GetManager.timer = value;
		}
	}

	public CarPathManager carPathManager
	{
		get
		{
			if (battleSceneManagerHolder == null || battleSceneManagerHolder.GetManager == null)
				return null;
			return battleSceneManagerHolder.GetManager.carPathManager;
		}
		set
		{
			battleSceneManagerHolder.GetManager.carPathManager = value;
		}
	}

	public BattleEarSoundController earSoundController
	{
		get
		{
			if (battleSceneManagerHolder == null || battleSceneManagerHolder.GetManager == null)
				return null;

			return battleSceneManagerHolder.GetManager.earSoundController;
		}
		set
		{
			battleSceneManagerHolder.GetManager.earSoundController = value;
		}
	}

	/// <summary>
	/// Only the manager is checked here, so the holder made in Awake must still exist. With no
	/// loaded manager the type reads as NONE.
	/// </summary>
	public BattleType battleType
	{
		get
		{
			if(battleSceneManagerHolder.GetManager == null)
				return BattleType.NONE;

			return battleSceneManagerHolder.GetManager.battleType;
		}
	}

	public string BattleName
	{
		get
		{
			// Collapses battle types into a label. For example, PVE_Story gives "PVE", PVP_CoOp
			// gives "PVP", and any type not listed, such as NONE, gives "Default".
			switch(battleType)
			{
			case BattleType.PVP_User : 			return "PVP";
			case BattleType.PVP_AI : 			return "PVP";
			case BattleType.PVP_AI_Test : 		return "PVP";
			case BattleType.PVP_CoOp: 			return "PVP";
			case BattleType.PVE_TableBattle : 	return "PVE";
			case BattleType.PVE_Story : 		return "PVE";
			case BattleType.PVE_Test : 			return "PVE";
			case BattleType.PVE_Local_Test : 	return "PVE";
			case BattleType.PVE_Sponsor : 		return "Sponsor";
			case BattleType.Tutorial : 			return "Tutorial";
			case BattleType.PVP_FamilyBattle : 	return "Friendly_Family";
			case BattleType.PVP_Friendlybattle:	return "Friendly";
			default : return "Default";
			}
		}
	}

	void Start() {	
	}

	/// <summary>
	/// Awake runs before OnEnable and the first Update, so the holder exists before any event
	/// handler or GameUpdate can reach it.
	/// </summary>
	void Awake() {
		_Init();
	}

	/// <summary>
	/// Handlers are attached here and removed in OnDisable, so a disabled manager ignores duel load
	/// and end events.
	/// </summary>
	void OnEnable()
	{
		RadioStation.OnDuelLoadStart 	+= OnLoadStart_Battle;
		RadioStation.OnDuelLoaded 		+= OnLoaded_Battle;
		RadioStation.OnDuelLoadEnd 		+= OnLoadEnd_Battle;
		RadioStation.OnDuelEnd 			+= OnEnd_Battle;
	}

	void OnDisable()
	{
		RadioStation.OnDuelLoadStart 	-= OnLoadStart_Battle;
		RadioStation.OnDuelLoaded 		-= OnLoaded_Battle;
		RadioStation.OnDuelLoadEnd 		-= OnLoadEnd_Battle;
		RadioStation.OnDuelEnd 			-= OnEnd_Battle;
	}

	void _Init() 
	{
		// A holder assigned in the inspector is kept. Otherwise one is added to a new child object
		// named after its type, so it moves and is destroyed with this manager.
		if (battleSceneManagerHolder == null)
		{
			GameObject sceneManagerHolder = new GameObject(typeof(BattleSceneManagerHolder).Name);			
			battleSceneManagerHolder = sceneManagerHolder.AddComponent<BattleSceneManagerHolder>();
			sceneManagerHolder.transform.parent = transform;
		}
	}

	//호스트인지 체크 : randomvalue, playerid를 비교해서 누가 host인지를 체크
	public bool IsLocalUserBack()
	{
		// The player with the smaller playerPositionRandomValue is the back one. For example, my
		// value 3 against the enemy's 7 gives true.
		MAFIA.Player myPlayer = BattlePlayerManager.Instance.GetMyPlayer ();

		MAFIA.Player enemyPlayer = BattlePlayerManager.Instance.GetFirstEnemyPlayer ();

		//Host 판별.
		bool IsLocalUserBack = myPlayer.playerInfo.playerData.playerPositionRandomValue < enemyPlayer.playerInfo.playerData.playerPositionRandomValue;

		// On a tie the smaller player_id decides. Values 5 and 5 with ids 4 and 10 give true for
		// the id-4 player.
		if(myPlayer.playerInfo.playerData.playerPositionRandomValue == enemyPlayer.playerInfo.playerData.playerPositionRandomValue)
			IsLocalUserBack = myPlayer.playerInfo.playerData.player_id  < enemyPlayer.playerInfo.playerData.player_id;

		return IsLocalUserBack;
	}

	//리소스 로드가 다 된 이후 신 로드 거치고 LoadEnd를 보내줌
	public void LoadEnd()
	{
		battleSceneManagerHolder.GetManager.SendLoadEnd ();
	}

	//Load End 응답에 대한 Ready to Go를 받는 것에 대한 응답
	public void ReadyToGo()
	{
		battleSceneManagerHolder.GetManager.ReadyToGo ();
	}

	public void ClearBattleData()
	{
		// Each helper is cleared before its reference is dropped. The setters write through to the
		// scene manager, which exists whenever the getter returned non-null.
		if (carPathManager != null)
		{
			carPathManager.Clear();
			carPathManager = null;
		}

		if(earSoundController != null)
		{
			earSoundController.Clear();
			earSoundController = null;
		}
	}

	void OnLoadStart_Battle()
	{
		// The camera prefab is loaded and instantiated only while cameraManager is unset, and
		// later battles reuse it. LoadCamera and InitCamera run on every load start.
		if (null == cameraManager) {
			GameObject originCamera = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__camera", "InGameCameraManager", LoadedAssetType.Scene);
			GameObject clonedCamera = GameObject.Instantiate(originCamera, Vector3.zero, Quaternion.identity) as GameObject;
			clonedCamera.transform.parent = transform;
			//cameraHolder로 부터 떨어지지 않는다.
			PluginUtil.InitLocalTransform(clonedCamera.transform);
			cameraManager = clonedCamera.GetComponent<InGameCameraManager>();
		}

		cameraManager.LoadCamera ();

		cameraManager.InitCamera ();
	}

	void OnLoaded_Battle() {
	}

	void OnLoadEnd_Battle()
	{
	}

	void OnEnd_Battle(object data)
	{
		// The null checks let this run when no camera was made. The ear sound object is only
		// deactivated here; ClearBattleData is what clears it.
		if (cameraManager != null)
			cameraManager.OnEnd_Battle();
		if (earSoundController != null)
			earSoundController.gameObject.SetActive (false);
	}

	public void OnStart_Battle()
	{
		// Unlike OnEnd_Battle, this does not check cameraManager, so OnLoadStart_Battle must have
		// created the camera first.
		cameraManager.OnStart_Battle ();
	}

	public void OnStartAfter_Battle()
	{
		BattleTestOptionManager.Instance.activate = true;
	}

	public void PacketHandle(BattleServerPacketHeader p)
	{
		packetQueue.Enqueue(p);
	}

	void Update()
	{
		if (battleSceneManagerHolder != null)
		{
			battleSceneManagerHolder.GameUpdate(Time.deltaTime);
		}
	}

	public WasDataResult WasCustomGameResultFn(LitJson.JsonReader _reader,  string _str)
	{
		//ClearBattleData는 BS_MyResultAck 후에 호출된다.
		if(_str == "battle_result")
		{
			Singleton<NetworkRsvDataHolder>.Instance.battleResult = LitJson.JsonMapper.ToObject<MasterData.BattleResult>(_reader);
			MafiaAnswer.LogBattleFlow("Battle Result");
			recievedGameResult = true;
		}
		else if(_str == "performance_reward_count")
		{
			Singleton<NetworkRsvDataHolder>.Instance.performance_reward_count = LitJson.JsonMapper.ToObject<uint>(_reader);
		}
		else if(_str == "max_performance_reward_count")
		{
			Singleton<NetworkRsvDataHolder>.Instance.max_performance_reward_count = LitJson.JsonMapper.ToObject<uint>(_reader);
		}
		else if(_str == "hot_event_pvp")
		{
			// hot_event_pvp is attached to the stored battle result, so it is dropped if it comes
			// before battle_result has been read.
			if (Singleton<NetworkRsvDataHolder>.Instance.battleResult != null)
				Singleton<NetworkRsvDataHolder>.Instance.battleResult.hot_event_pvp = LitJson.JsonMapper.ToObject<uint[]>(_reader);
		}

		// Every key, including unrecognised ones, reports Success.
		return WasDataResult.Success;
	}

	public void WasErrorGameResultFn(MasterData.WASObject_Error _error)
	{
		// An error also marks the result as received, so code waiting on recievedGameResult does
		// not stall.
		recievedGameResult = true;
	}

	public void EndBattle()
	{				
		// Ending a battle from here only opens the in-game options popup.
		PopupManager.Open<IngameOptionPopup>();
	}

	//게임 나가기 요청
	public void BattleQuit()
	{
		if (battleSceneManagerHolder != null)
		{
			battleSceneManagerHolder.GameSceneNetCtrl.Req_BS_Exit();
		}
	}
	
	//결과를 출력하고 S2C_BS_END 를 받는 경우.
	public void Quit()
	{
		//먼저 요청
		if (battleType == BattleType.PVP_AI)
		{
			// An AI PVP battle sends its end packet through the holder.
			if (battleSceneManagerHolder != null)
			{
				battleSceneManagerHolder.SendEndPacket();
			}
		}
		else
		{
			// Every battle type other than PVP_AI requests the user's league data instead of
			// sending an end packet.
			WAS_GET_USER_LEAGUE leaguePacket = new WAS_GET_USER_LEAGUE();
			leaguePacket.Send(true);
		}

		
		//게임 인터페이스 종료
		if (inGameUI != null)
			inGameUI.gameObject.SetActive(false);
		
		//게임정보 파괴요청
		if (battleSceneManagerHolder != null)
		{
			// inGameUI is reached through the holder's manager, so it is hidden before the holder
			// is asked to quit.
			battleSceneManagerHolder.Quit();
		}
	}

	//진동을 준다.
	public void Vibrate()
	{
		Handheld.Vibrate();
	}

	public bool HasAccountUser()
	{
		// Any nonzero account_idx counts as an account user. Zero is also the no-account value for
		// the $GUSN$ and $MISSIONID$ substitutions.
		return Singleton<LocalUserData>.Instance.account_idx != 0;
	}

	public void ExitGame()
	{
		// Unlike ClearBattleData on this class, this clears through the holder and does nothing
		// when no holder exists.
		if(null != battleSceneManagerHolder)
			battleSceneManagerHolder.ClearBattleData ();
	}
}
