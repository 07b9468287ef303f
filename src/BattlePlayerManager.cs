/*
 * Keeps the battle's roster of players and units and answers queries over it. BattlePlayers and
 * battleUnits hold everything registered for the battle, while InGamePlayers and InGameUnits hold
 * only what is currently in play. AddInGamePlayer and RemoveInGamePlayer move a player and its
 * units into and out of that view, linking or unlinking AI sensor targets as they go. Players are
 * registered by CreatePlayer, CreateReservedPlayers or AwakePlayer, lifecycle calls reach them
 * through RunFunction, and ClearBattleContainer empties all four dictionaries and the cached
 * lookups. Status effects are either sent to the server or applied locally by unit id, where a
 * nonzero sub id selects one of a shooter's guns.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePlayerManager : Singleton.Singleton<BattlePlayerManager>
{
	/// <summary>
	/// Keyed by player_id. CreatePlayer and AwakePlayer fill it with Dictionary.Add, so a second
	/// player with the same id throws instead of replacing the first.
	/// </summary>
	private Dictionary<int, MAFIA.Player> BattlePlayers = new Dictionary<int, MAFIA.Player>();
	/// <summary>
	/// Keyed by nUnitId. AddUnit keeps the first unit for an id, but AddInGameUnit overwrites the
	/// entry, so the unit last put in play wins.
	/// </summary>
	private Dictionary<int, Unit> battleUnits = new Dictionary<int, Unit>();

	/// <summary>
	/// Subset of players currently in play, keyed by player_id; filled by AddInGamePlayer and
	/// emptied by RemoveInGamePlayer or ClearBattleContainer.
	/// </summary>
	private Dictionary<int, MAFIA.Player> InGamePlayers = new Dictionary<int, MAFIA.Player>();
	/// <summary>
	/// In-play units keyed by nUnitId. Only units with an AI get in, since AddInGameUnit skips the
	/// rest.
	/// </summary>
	private Dictionary<int, Unit> InGameUnits = new Dictionary<int, Unit>();
	 

	/// <summary>
	/// Distinct team numbers seen by CreatePlayer, in first-seen order. ClearBattleContainer does
	/// not empty it.
	/// </summary>
	public List<int> teamNum = new List<int>();

	/// <summary>
	/// Cache for GetFirstEnemyPlayer and GetMyPlayer. Both are filled on the first successful
	/// search and reset to null by ClearBattleContainer.
	/// </summary>
	MAFIA.Player tempEnemy = null;
	MAFIA.Player myUser = null;
	public System.Action<MAFIA.Player> spawnCallback = null;


	public MAFIA.Player deadPlayer;

	public BattlePlayerManager()
	{
		
	}

	public void OnReady()
	{
		// runActivatedObj is true, so only players whose GameObject is active receive OnReady.
		RunFunction( (p) => {
			p.OnReady();
		}, true);
	}

	public void OnStart()
	{

	}

	public void OnStartBattle()
	{
		RunFunction( (p) => {
			p.OnStartBattle();
		}, true);
	}

	/// <summary>
	/// Units are disabled before players are told, and every registered unit is disabled, including
	/// units of players whose GameObject is inactive; only active players get OnEndBattle.
	/// </summary>
	public void OnEndBattle()
	{
		// Disable all battle units
		foreach(KeyValuePair<int, Unit> kvp in battleUnits)
		{
			kvp.Value.Disable();
		}

		RunFunction((p) => 
		{
			if(p != null)
			{
				p.OnEndBattle();
			}
		}, true);
	}

	public void OnQuitBattle()
	{
		// Passing false makes this reach every player, active or not. It must run before
		// ClearBattleContainer, which empties BattlePlayers and would leave nothing to deactivate.
		RunFunction((p) => 
		{
			if(p != null)
			{
				p.gameObject.SetActive(false);
			}
		}, false);

		ClearBattleContainer();
		if(Singleton.Singleton<GameManager>.Instance.cameraManager != null)
		{
			Singleton.Singleton<GameManager>.Instance.cameraManager.ClearData();
		}
	}

	/// <summary>
	/// The first unit registered under an id is kept; a later unit with the same nUnitId is
	/// silently ignored.
	/// </summary>
	public void AddUnit( Unit unit )
	{
		if(battleUnits.ContainsKey( unit.unitBaseInfo.nUnitId ) == true)
		{
			return;
		}

		battleUnits.Add( unit.unitBaseInfo.nUnitId, unit );
	}

	/// <summary>
	/// Returns the local team id when "unit is on the local team" matches "team is FRIENDLY",
	/// otherwise the other team's number. Example: local team_id 1, unit on team 2, team FRIENDLY
	/// gives teamCheck false, so the result is the first team number other than 1 found in
	/// BattlePlayers.
	/// </summary>
	public int GetTeamNum(Unit unit, MAFIA.BATTLE_TEAM team)
	{
		bool teamCheck = false;
		if(unit.player.playerInfo.playerData.teamNum == Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.team_id)
		{
			teamCheck = true;
		}
		else
			teamCheck = false;

		if(team != MAFIA.BATTLE_TEAM.FRIENDLY)
			teamCheck = !teamCheck;

		return GetTeamNum(teamCheck);
	}
	/// <summary>
	/// For false, the result is the teamNum of the first player, in BattlePlayers enumeration
	/// order, who is not on the local team. It is 0 when BattlePlayers is empty or every player
	/// shares the local team.
	/// </summary>
	public int GetTeamNum(bool userPlayer)
	{
		if(userPlayer == true)
		{
			return Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.team_id;	
		}
		
		foreach(KeyValuePair<int, MAFIA.Player> kvp in BattlePlayers)
		{
			if(kvp.Value.playerInfo.playerData.teamNum != Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.team_id)
			{
				return kvp.Value.playerInfo.playerData.teamNum;
			}	
		}

		return 0;
	}


	/// <summary>
	/// Misses are logged and return null, so callers that dereference the result straight away
	/// throw on an unknown id.
	/// </summary>
	public Unit GetUnit( int unitId )
	{
		if(battleUnits.ContainsKey(  unitId ) == true)
		{
			return battleUnits[unitId];
		}

		Debug.Log("Cant find unit! - Unit GetUnit(int unitId)");
		return null;
	}

	/// <summary>
	/// Returns the first match in battleUnits enumeration order, or null without logging.
	/// </summary>
	public Unit GetUnit( MAFIA.BATTLE_OBJECT_TYPE unitType )
	{
		foreach(var item in battleUnits)
		{
			if(item.Value.GetBattleObjectType() == unitType)
			{ 
				return item.Value;
			}
		}

		return null;
	}


	/// <summary>
	/// true searches only in-play units, false searches every registered unit. A unit is added once
	/// for each matching entry in unitTypes, so passing the same type twice lists it twice; passing
	/// no types gives an empty list.
	/// </summary>
	public List<Unit> GetUnit( bool inPlayPlayer, params MAFIA.BATTLE_OBJECT_TYPE[] unitTypes )
	{
		Dictionary<int, Unit> container = null;

		if(inPlayPlayer == true)
			container = InGameUnits;
		else
			container = battleUnits;

		List<Unit> returnList = new List<Unit>();
		foreach(var item in container)
		{
			for(int i = 0; i < unitTypes.Length; i++)
			{
				if(item.Value.GetBattleObjectType() == unitTypes[i])
				{
					returnList.Add(item.Value);
				}
			}
		}

		return returnList;
	}
	/// <summary>
	/// Builds a new list, so the caller may change it without touching the dictionaries.
	/// </summary>
	public List<Unit> GetUnitAll( bool inPlayPlayer )
	{
		Dictionary<int, Unit> container = null;

		if(inPlayPlayer == true)
			container = InGameUnits;
		else
			container = battleUnits;

		List<Unit> returnList = new List<Unit>();
		foreach(var item in container)
		{		 
			returnList.Add(item.Value);
		}

		return returnList;
	}

	/// <summary>
	/// Matches on the numeric teamNum field. The BATTLE_TEAM overloads below compare the separate
	/// team field instead.
	/// </summary>
	public List<MAFIA.Player> GetOtherPlayers(int teamNum, bool inPlayPlayer = false)
	{
		Dictionary<int, MAFIA.Player> container = null;
		
		if(inPlayPlayer == false)
			container = BattlePlayers;
		else
			container = InGamePlayers;

		List<MAFIA.Player> otherPlayer = new List<MAFIA.Player>();
		MAFIA.Player player = null;
		foreach(var item in container)
		{
			player = item.Value;
			if(teamNum != player.playerInfo.playerData.teamNum)
			{
				otherPlayer.Add(player);
			}
		}
		
		return otherPlayer;
	}
	/// <summary>
	/// Same container choice as GetOtherPlayers, keeping only players whose teamNum equals the
	/// argument.
	/// </summary>
	public List<MAFIA.Player> GetPlayers(int teamNum, bool inPlayPlayer = false)
	{
		Dictionary<int, MAFIA.Player> container = null;
		
		if(inPlayPlayer == false)
			container = BattlePlayers;
		else
			container = InGamePlayers;

		List<MAFIA.Player> otherPlayer = new List<MAFIA.Player>();
		MAFIA.Player player = null;
		foreach(var item in container)
		{
			player = item.Value;
			if(teamNum == player.playerInfo.playerData.teamNum)
			{
				otherPlayer.Add(player);
			}
		}
		
		return otherPlayer;
	}
	public List<MAFIA.Player> GetPlayers(MAFIA.BATTLE_TEAM myTeam, bool inPlayPlayer = false)
	{
		Dictionary<int, MAFIA.Player> container = null;
		
		if(inPlayPlayer == false)
			container = BattlePlayers;
		else
			container = InGamePlayers;

		List<MAFIA.Player> otherPlayer = new List<MAFIA.Player>();
		MAFIA.Player player = null;
		foreach(var item in container)
		{
			player = item.Value;
			if(myTeam == player.playerInfo.playerData.team)
			{
				otherPlayer.Add(player);
			}
		}
		
		return otherPlayer;
	}

	/// <summary>
	/// Always searches InGamePlayers; each player for which the predicate returns true is listed,
	/// in enumeration order.
	/// </summary>
	public List<MAFIA.Player> GetIngamePlayer( compareFn<MAFIA.Player> compareFunction)
	{
		List<MAFIA.Player> otherPlayers = new List<MAFIA.Player>();
		foreach(var item in InGamePlayers)
		{
			if(compareFunction(item.Value) == true)
			{
				otherPlayers.Add(item.Value);
			}
		}

		return otherPlayers;
	}

	public List<MAFIA.Player> GetOtherTeamPlayers(MAFIA.BATTLE_TEAM myTeam, bool inPlayPlayer = false)
	{
		Dictionary<int, MAFIA.Player> container = null;
		
		if(inPlayPlayer == false)
			container = BattlePlayers;
		else
			container = InGamePlayers;

		List<MAFIA.Player> otherPlayer = new List<MAFIA.Player>();
		MAFIA.Player player = null;
		foreach(var item in container)
		{
			player = item.Value;
			if(myTeam != player.playerInfo.playerData.team)
			{
				otherPlayer.Add(player);
			}
		}
		
		return otherPlayer;
	}

	/// <summary>
	/// First player whose team is ENEMY, or null when none is found.
	/// </summary>
	public MAFIA.Player GetAnyEnemyPlayer(bool inPlayPlayer = false)
	{
		Dictionary<int, MAFIA.Player> container = null;

		if(inPlayPlayer == false)
			container = BattlePlayers;
		else
			container = InGamePlayers;

		MAFIA.Player enemy = null;
		foreach(var item in container)
		{
			if(item.Value.playerInfo.playerData.team == MAFIA.BATTLE_TEAM.ENEMY)
			{
				return item.Value;
			}
		} 
 
		return enemy;
	}
	/// <summary>
	/// exceptPlayerId defaults to 0, so with the default a player whose player_id is 0 is never
	/// returned. Example: team 2 holds only player 0, and GetAnyPlayer(2) returns null.
	/// </summary>
	public MAFIA.Player GetAnyPlayer(int teamNum, bool inPlayPlayer = false, int exceptPlayerId = 0)
	{
		Dictionary<int, MAFIA.Player> container = null;
		
		if(inPlayPlayer == false)
			container = BattlePlayers;
		else
			container = InGamePlayers;

		MAFIA.Player enemy = null;
		foreach(var item in container)
		{
			if(item.Value.playerInfo.playerData.teamNum == teamNum)
			{
				if(item.Value.playerInfo.playerData.player_id != exceptPlayerId)
					return item.Value;
			}
		} 
		
		return enemy;
	}
	public MAFIA.Player GetAnyPlayer(MAFIA.BATTLE_TEAM team, bool inPlayPlayer = false, int exceptPlayerId = 0)
	{
		Dictionary<int, MAFIA.Player> container = null;
		
		if(inPlayPlayer == false)
			container = BattlePlayers;
		else
			container = InGamePlayers;

		MAFIA.Player enemy = null;
		foreach(var item in container)
		{
			if(item.Value.playerInfo.playerData.team == team)
			{
				if(item.Value.playerInfo.playerData.player_id != exceptPlayerId)
					return item.Value;
			}
		} 
		
		return enemy;
	}

	/// <summary>
	/// Numbers units from 0 in BattlePlayers enumeration order, each car before its passengers'
	/// shooters. Example: two players with two passengers each give car 0, shooters 1 and 2, car 3,
	/// shooters 4 and 5. Only the fields on the objects change; entries already in battleUnits or
	/// InGameUnits keep their old keys.
	/// </summary>
	public void TestInitUnitIds()
	{
		int unitId = 0;
		MAFIA.Player player = null;
		ShooterBase shooter = null;
		foreach(var item in BattlePlayers)
		{
			player = item.Value;
			player.carSet.mafiaCar.unitBaseInfo.nUnitId = unitId++;
			foreach( var sit in player.passengers_charType)
			{
				shooter = sit.Value.shooter; 
				shooter.unitBaseInfo.nUnitId = unitId++;
			}
		}
	}

	/// <summary>
	/// Returns the live dictionary rather than a copy, so changes made by the caller change this
	/// manager's roster.
	/// </summary>
	public Dictionary<int, MAFIA.Player> GetPlayerAll()
	{
		return BattlePlayers;
	}

	/// <summary>
	/// Resetting the two caches makes GetMyPlayer and GetFirstEnemyPlayer search again in the next
	/// battle. spawnCallback is dropped, and the loader is reset as well.
	/// </summary>
	public void ClearBattleContainer()
	{
		tempEnemy = null;
		myUser = null;
		spawnCallback = null;
		BattlePlayers.Clear();
		battleUnits.Clear();

		InGamePlayers.Clear();
		InGameUnits.Clear();

		Singleton.Singleton<BattlePlayerLoader>.Instance.Reset();
	}

	/// <summary>
	/// Only a loader player in the DISABLE state is registered and activated. Any other player,
	/// including null, is returned without being registered. A duplicate player_id makes Add throw.
	/// </summary>
	public MAFIA.Player AwakePlayer( SpawnInfoId infoId, MafiaPacket.UnitIDInfo unitId)
	{
		MAFIA.Player player = Singleton.Singleton<BattlePlayerLoader>.Instance.GetPlayer(infoId);
		if(player != null && player.state.GetState() == STATE_PAYER.DISABLE)
		{
			// MappingPlayer runs first because it takes the player by ref, and the registration
			// key is read from player_id after it.
			BattleDataConvertor.MappingPlayer(ref player, unitId);
			BattlePlayers.Add(player.playerInfo.playerData.player_id, player);
			player.gameObject.SetActive(true);
			player.InitForBattle();
		}
		return player;
	}

	/// <summary>
	/// Each reserved entry is mapped on a clone of its playerInfo, not on the object the holder
	/// keeps. The holder's list is cleared only after every player has been created, so if
	/// CreatePlayer throws on a duplicate id, the reserved list stays as it was.
	/// </summary>
	public List<MAFIA.Player> CreateReservedPlayers( bool activate = true )
	{
		List<MAFIA.Player> reservedPlayerList = new List<MAFIA.Player>();
		List<ReservePlayerSet> reservedList = Singleton.Singleton<BattlePlayerInfoHolder>.Instance.GetReservedCreatePlayers();
		for(int i = 0; i < reservedList.Count; i++)
		{
			ReservePlayerSet set = reservedList[i];
			cPlayerInfo playerInfo = set.playerInfo.Clone();
			BattleDataConvertor.MappingcPlayerInfo(ref playerInfo, set.idSet);
			reservedPlayerList.Add(CreatePlayer(playerInfo, activate));
		}
		Singleton.Singleton<BattlePlayerInfoHolder>.Instance.ClearReservedCreatePlayer();
		return reservedPlayerList;
	}
	/// <summary>
	/// Activates and initialises loader players still in the DISABLE state. Unlike AwakePlayer, it
	/// does not add them to BattlePlayers.
	/// </summary>
	public void PreparePlayersFromLoader()
	{
		MAFIA.Player player = null;
		List<MAFIA.Player> prepareList = Singleton.Singleton<BattlePlayerLoader>.Instance.GetImmediatlyPlayer();
		for(int i = 0; i < prepareList.Count; i++)
		{
			player = prepareList[i];
			if(player != null && player.state.GetState() == STATE_PAYER.DISABLE)
			{
				player.gameObject.SetActive(true);
				player.OnInitBattle();
			}
		}
	}

	/// <summary>
	/// Only players with an active GameObject get OnInitBattle; PreparePlayers below calls it on
	/// every registered player.
	/// </summary>
	public void PrepareActivatedPlayers()
	{
		foreach(KeyValuePair<int, MAFIA.Player> kvp in BattlePlayers)
		{ 
			if(kvp.Value.gameObject.activeSelf) kvp.Value.OnInitBattle();
		}
	}

	public void PreparePlayers()
	{
		foreach(KeyValuePair<int, MAFIA.Player> kvp in BattlePlayers)
		{ 
			kvp.Value.OnInitBattle();
		}
	}

	/// <summary>
	/// Matches on the local player_id held by BattlePlayerInfoHolder, while GetUserPlayer checks
	/// the localUser flag instead. When nothing matches, the cache stays null and the next call
	/// searches again.
	/// </summary>
	public MAFIA.Player GetMyPlayer()
	{
		if(myUser == null)
		{
			foreach(KeyValuePair<int, MAFIA.Player> kvp in BattlePlayers)
			{
				if(kvp.Value.playerInfo.playerData.player_id == Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.player_id)
				{
					myUser = kvp.Value;
					return myUser;
				}
				
			}
		}
		
		return myUser;
	}

	/// <summary>
	/// Searches BattlePlayers only. A null result is not cached, so the search repeats until an
	/// enemy is registered.
	/// </summary>
	public MAFIA.Player GetFirstEnemyPlayer()
	{
		if(tempEnemy == null)
		{
			tempEnemy = Singleton.Singleton<BattlePlayerManager>.Instance.GetAnyEnemyPlayer(false);
		}
		
		return tempEnemy;
	}

	public MAFIA.Player GetUserPlayer()
	{ 
		foreach(KeyValuePair<int, MAFIA.Player> kvp in BattlePlayers)
		{
			if(kvp.Value.playerInfo.playerData.localUser == true)
			{
				return kvp.Value;
			}
		}
		
		return null;
	}

	/// <summary>
	/// An unknown id logs an error and returns null.
	/// </summary>
	public MAFIA.Player GetPlayer( int playerId )
	{
		if(BattlePlayers.ContainsKey(playerId) == false)
		{
			MafiaDebug.Debug.LogError("Cant find Player!");
			return null;
		}

		return BattlePlayers[playerId];
	}
 
	/// <summary>
	/// Walks BattlePlayers in enumeration order. With getPrev the entry before the match is
	/// returned, or null when the match is first; otherwise the entry after it, or null when the
	/// match is last. A player not in the dictionary also gives null.
	/// </summary>
	public MAFIA.Player GetNextPlayer( MAFIA.Player player, bool getPrev )
	{
		Dictionary<int, MAFIA.Player>.Enumerator enumerator = BattlePlayers.GetEnumerator();

		MAFIA.Player prev = null;
		while(enumerator.MoveNext())
		{
			if(enumerator.Current.Value == player)
			{
				if(getPrev == true)
				{
					return prev;
				}
				else
				{
					if(enumerator.MoveNext())
					{
						return enumerator.Current.Value;
					}
				}
			}
			prev = enumerator.Current.Value;
		}
		
		return null;
	}

	/// <summary>
	/// isLocal picks which prefab path is loaded. playerInfo is assigned before the Add that reads
	/// player_id and before Setup. A duplicate player_id makes Add throw after the prefab has
	/// already been instantiated.
	/// </summary>
	public MAFIA.Player CreatePlayer( cPlayerInfo playerInfo, bool act = true )
	{
		bool isLocal = Singleton.Singleton<BattlePlayerInfoHolder>.Instance.IsMyPlayer(playerInfo.playerData.player_id);
		GameObject player_player = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__player", MAFIA.PathGetter.GetBattlePlayerPath(isLocal), LoadedAssetType.PREFAB);
		GameObject player = Instantiate( player_player ) as GameObject;
		MAFIA.Player battlePlayer  = player.GetComponent<MAFIA.Player>();
		battlePlayer.playerInfo = playerInfo;

		BattlePlayers.Add( playerInfo.playerData.player_id , battlePlayer );

		battlePlayer.Setup(isLocal);
		battlePlayer.gameObject.SetActive(act);
		battlePlayer.transform.parent = Singleton.Singleton<GameManager>.Instance.inGameFolders.playersRoot;

		// Keeps teamNum free of duplicates: a team number is added only the first time a player on
		// that team is created.
		if( teamNum.IndexOf(battlePlayer.playerInfo.playerData.teamNum) == -1 )
		{
			teamNum.Add(battlePlayer.playerInfo.playerData.teamNum);
		}

		return battlePlayer;
	}

	// 특정팀 플레이어들에게 함수를 실행하는 메서드
	public void RunFunctionTeam(MAFIA.BATTLE_TEAM team, System.Action<MAFIA.Player> function)
	{
		foreach(KeyValuePair<int, MAFIA.Player> kvp in BattlePlayers)
		{
			if(kvp.Value.playerInfo.playerData.team == team)
			{
				function(kvp.Value);
			}
		}
	}

	public void RunFunctionInGamePlayers(System.Action<MAFIA.Player> function)
	{
		foreach(KeyValuePair<int, MAFIA.Player> kvp in InGamePlayers)
		{
			function(kvp.Value);
		}
	}

	/// <summary>
	/// With runActivatedObj set to true, inactive player GameObjects are skipped; with listIncludeMe
	/// set to false, so is the local player.
	/// </summary>
	public void RunFunction( System.Action<MAFIA.Player> function, bool runActivatedObj = false, bool listIncludeMe = true )
	{
		// Enumerator를 사용하여 각 플레이어에게 함수를 실행합니다.
		foreach(KeyValuePair<int, MAFIA.Player> kvp in BattlePlayers)
		{
			// The local-player skip is checked first, so it applies in both the active-only and
			// the all-players modes.
			if(listIncludeMe == false && Singleton.Singleton<BattlePlayerInfoHolder>.Instance.IsMyPlayer(kvp.Value.playerInfo.playerData.player_id))
				continue;
			if(runActivatedObj == true)
			{
				if(kvp.Value.gameObject.activeSelf == true)
				{
					function(kvp.Value);
				}
			}
			else if(runActivatedObj == false)
			{
				function(kvp.Value);
			}
		}
	}

	/// <summary>
	/// Loads the shooter prefab for the user or non-user path and returns a new instance. The
	/// instance is not parented or registered here.
	/// </summary>
	public GameObject CreatePlayerShooter( bool bUserShooter )
	{
		string path = MAFIA.PathGetter.GetBattlePlayerShooterPath( bUserShooter );
		
		GameObject player_player = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__player", path, LoadedAssetType.PREFAB);
		
		return Instantiate( player_player ) as GameObject;
		 
	}

	/// <summary>
	/// Only the local team maps to "Friendly"; every other team number maps to "Enemy".
	/// </summary>
	public string GetTeamLayerName(int teamNum)
	{
		string layerName = string.Empty;
		if(teamNum == Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.team_id)
		{
			layerName = "Friendly";
		}
		else
		{ 
			layerName = "Enemy";
		}

		return layerName;
	}

	/// <summary>
	/// The mapping is inverted: a team other than the local player's gives "Friendly". Example: my
	/// player on team 1 gives "Friendly" for 2 and "Enemy" for 1. The comparison reads
	/// GetMyPlayer(), so it needs the local player to be registered.
	/// </summary>
	public string GetOtherTeamLayerName(int teamNum)
	{
		string layerName = string.Empty;
		if(teamNum != GetMyPlayer().playerInfo.playerData.teamNum)
		{
			layerName = "Friendly";
		}
		else
		{ 
			layerName = "Enemy";
		}

		return layerName;
	}

	/// <summary>
	/// characterType is cast straight to CharType. A missing player is logged twice, once by
	/// GetPlayer and once here, and null is returned.
	/// </summary>
	public Unit GetUnit(int playerId, int characterType)
	{	
		Unit unit = null;
		MAFIA.Player player = GetPlayer(playerId);
		
		if(player != null)
		{
			unit = player.GetUnit((MAFIA.CharType)characterType);
		}
		else
		{
			MafiaDebug.Debug.LogError("Cant find unit! - Unit GetUnit( int playerId, int characterType )");
		}

		return unit;
	}

	/// <summary>
	/// There is no null check: for an unknown playerId, GetPlayer logs and returns null, and the
	/// following call throws.
	/// </summary>
	public Unit GetUnitByUnitId(int playerId, int unitId)
	{
		MAFIA.Player player = GetPlayer(playerId);
		return player.GetUnit(unitId);
	}


	/// <summary>
	/// Largest player_id key in BattlePlayers, or 0 when it is empty or every key is 0 or less.
	/// </summary>
	public int GetHighestUserId()
	{
		int userId = 0;
		foreach(var player in BattlePlayers)
		{
			if(player.Key > userId)
			{
				userId = player.Key;
			}
		}
		
		return userId;
	}


	/// <summary>
	/// A player already in play is ignored. Each of its units then goes through AddInGameUnit,
	/// which skips null units and units without an AI.
	/// </summary>
	public void AddInGamePlayer( MAFIA.Player player )
	{
		if(InGamePlayers.ContainsKey(player.playerInfo.playerData.player_id) == true)
		{
			return;	
		}

		InGamePlayers.Add(player.playerInfo.playerData.player_id, player);

		for(int i = 0; i < player.unitList.Count; i++)
		{
			AddInGameUnit(player.unitList[i]);
		}		
	}

	/// <summary>
	/// Sensor links for each unit are removed before the unit leaves InGameUnits; battleUnits keeps
	/// its entries.
	/// </summary>
	public void RemoveInGamePlayer( MAFIA.Player player )
	{
		if(InGamePlayers.ContainsKey(player.playerInfo.playerData.player_id) == false)
		{
			return;
		}


		InGamePlayers.Remove(player.playerInfo.playerData.player_id);
		foreach(var item in player.unitList)
		{ 
			RemoveInGameUnit(item);
		}	
	}
    /// <summary>
    /// Predicate type used by GetIngamePlayer.
    /// </summary>
    public delegate bool compareFn<T1>(T1 arg1);


	/// <summary>
	/// Units without an AI are refused before any sensor work. The new unit is then linked both
	/// ways with each in-play unit that has a sensor, whatever its team, skipping PROPBOX and
	/// UNITPROP entries. Example: with A and B in play, adding C inserts C into the sensors of A
	/// and B, and A and B into C's sensor.
	/// </summary>
	public void AddInGameUnit( Unit unit)
	{
		if(unit == null || unit.AI == null)
			return;

		if(InGameUnits.ContainsKey(unit.unitBaseInfo.nUnitId) == true)
		{
			return;
		}

		foreach(var item in InGameUnits)
		{
			Unit prevUnit = item.Value;
			if(prevUnit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.PROPBOX || prevUnit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.UNITPROP)
			{
				continue;
			}

			if(prevUnit.AI != null && prevUnit.AI.sensor != null)
			{
				prevUnit.AI.sensor.InsertTarget(unit, true);
				unit.AI.sensor.InsertTarget(prevUnit, true);
			}
		}
		
		// The ContainsKey check covers only InGameUnits. The id may already be in battleUnits, for
		// example from AddUnit or an earlier time in play, so that entry is assigned rather than added.
		InGameUnits.Add(unit.unitBaseInfo.nUnitId, unit);
		battleUnits[unit.unitBaseInfo.nUnitId] = unit;
	}

	public void RemoveInGameUnit( Unit unit)
	{
		if(InGameUnits.ContainsKey(unit.unitBaseInfo.nUnitId) == false)
		{
			return;
		}
		
		// Unlike AddInGameUnit, links are removed only between units whose players are on
		// different teams (the team field), so links between same-team units stay.
		foreach(var item in InGameUnits)
		{
			// RemoveTarget에서 player가 null인 경우를 처리해줌으로 체크는 필요없음. 다만 리엑터로부터 발생하고
			// 다른 타 객체로부터 requset으로는 null인 경우를 대비해야 하기 때문에 하는거임.
			Unit prevUnit = item.Value;
			if(prevUnit.AI != null && prevUnit.AI.sensor != null && prevUnit.player.playerInfo.playerData.team != unit.player.playerInfo.playerData.team)
			{
				prevUnit.AI.sensor.RemoveTarget(unit);
				unit.AI.sensor.RemoveTarget(prevUnit);
			}
		}
		
		InGameUnits.Remove(unit.unitBaseInfo.nUnitId);
	}


	/// <summary>
	/// Builds the packet fields from the effect's owner. For a unit, its own ids are sent with
	/// requestUnitId 0; for a gun, the owning unit's ids are sent with the gun's ID. This matches
	/// AddStatusEffect, where subId 0 means the unit and a nonzero subId means a gun. An owner of
	/// type GUN that is not a GunBase sends all zeros.
	/// </summary>
	public void AddReqStatusEffect_Net(mfStatusEffectHolder SEholder, uint SEId)
	{
		int playerId = 0;
		int characterUnitId = 0;
		int requestUnitId = 0;
		uint seID = 0;

		if(SEholder.OwnerBattleObject.GetBattleObjectType() != MAFIA.BATTLE_OBJECT_TYPE.GUN)
		{
			Unit unit =  SEholder.OwnerBattleObject as Unit;
			playerId = unit.player.playerInfo.playerData.player_id;
			characterUnitId = unit.unitBaseInfo.nUnitId;
			requestUnitId = 0;
			seID = SEId;
		}
		else
		{
			GunBase gun = SEholder.OwnerBattleObject as GunBase;
			if(gun != null)
			{
				playerId = gun.OwnerManager.GetOwner.player.playerInfo.playerData.player_id;
				characterUnitId = gun.OwnerManager.GetOwner.unitBaseInfo.nUnitId;
				requestUnitId = (int)gun.gunInfo.ID;
				seID = SEId;
			}
		}
		
		Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendStartStatusEffect(playerId, characterUnitId, requestUnitId, (int)seID);
	}

	/// <summary>
	/// Uses the unit's own holder unless the unit is a shooter or driver and subId is nonzero. In
	/// that case the shooter's gun whose ID equals subId supplies the holder, and the unit's holder
	/// stays if no gun matches. The effect is started locally, with nothing sent to the server.
	/// </summary>
	public void AddStatusEffect(int unitId, uint subId, uint SEId)
	{ 
		Unit unit = GetUnit(unitId);

		mfStatusEffectHolder seHolder = unit.SEHolder;

		if(unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER || unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.DRIVER)
		{
			if(subId > 0)
			{
				ShooterBase shooter = unit as ShooterBase;

				if(shooter != null)
				{
					GunBase gun = null;
					foreach(var item in shooter.gunManager.guns)
					{
						if(item.Value.gunInfo.ID == subId)
						{
							gun = item.Value;
							seHolder = gun.SEHolder;
							break;
						}
					}
				}
			}	
		}

		MasterData.MasterSkillStatusEffect skillTableData = Singleton.Singleton<CSVManager>.Instance.skill_Status_EffectTable.GetInfo(SEId);
		if(skillTableData == null)
		{
			Debug.LogError(string.Format("Skill status Effect is NULL!! : {0}", SEId));
		}

		cSatausEffectInfo seInfo = BattleDataConvertor.TocSatausEffectInfo(skillTableData);
		if(seHolder != null)
		{
			mfStatusEffectBase seBase = seHolder.CreateStatusEffect(seInfo);
			if(seBase != null)
			{
				seHolder.StartSE(seBase);
			}
		}
	}

	/// <summary>
	/// Picks the holder the same way as AddStatusEffect, then ends the effect with that id on it.
	/// </summary>
	public void EndStatusEffect(int unitId, uint subId, uint SEId)
	{
		Unit unit = GetUnit(unitId);
		mfStatusEffectHolder seHolder = unit.SEHolder;
		
		if(unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER || unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.DRIVER)
		{
			if(subId > 0)
			{
				ShooterBase shooter = unit as ShooterBase;
				
				if(shooter != null)
				{
					GunBase gun = null;
					foreach(var item in shooter.gunManager.guns)
					{
						if(item.Value.gunInfo.ID == subId)
						{
							gun = item.Value;
							seHolder = gun.SEHolder;
							break;
						}
					}
				}
			}	
		}
		
		if(seHolder != null)
		{
			seHolder.EndSE(SEId);
		}
	}

	public void EndStatusEffect(mfStatusEffectHolder seHolder, uint SEId)
	{
		seHolder.EndSE(SEId);
	}

	/// <summary>
	/// Only sends a spawn packet with the team and spawn info; nothing is created locally here.
	/// </summary>
	public void Spawn(SpawnInfoId spawn_info, int team_num)
	{ 
		Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSpawn( team_num, spawn_info.spawn_type, spawn_info.spawn_id);
	}

	public void ResSpawn(MafiaPacket.SpawnInfo spawn_info)
	{
		// The wave target is added and the list sorted by spawn time before StartWave, so waves
		// start in spawn-time order.
		PlayerWaveManager manager = Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battlePlayerController.GetPlayerWaveManager;
		manager.AddWaveTarget(spawn_info, true);
		manager.SortBySpawnTime();
		manager.StartWave();
	}

	public void ReadyForBattle(MAFIA.Player player)
	{

	}

	/// <summary>
	/// StartAI is scheduled through Unity's Invoke, by method name, after arriveWaveTime seconds,
	/// and the player is handed to the track position manager at once.
	/// </summary>
	public MAFIA.Player TestSetWaveData(MAFIA.Player player)
	{
		ReadyForBattle(player);
		// Trackposmanager에 리스트 설정. 순차적으로 Start는 Waveposmanger에서..
		player.Invoke("StartAI", Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.arriveWaveTime);
		Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.Wave(player);
		return player;
	}

	/// <summary>
	/// Picks an AI type from the unit's object type and its player's user type. Human players'
	/// shooters get EMPTY_AI. AI players' shooters and drivers get real AI only on the local host,
	/// with EMPTY_AI elsewhere. Cars always get CAR_AI_NORMAL. Object types not listed in the
	/// switch are left untouched.
	/// </summary>
	public void SetAI( Unit unit )
	{
		MAFIA.Player player = unit.player;
		switch(unit.GetBattleObjectType())
		{
		case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
			if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER && player.playerInfo.playerData.localUser == true)
			{
				unit.SetAI(MAFIA.UNIT_AI_TYPE.EMPTY_AI, false);
			}	
			else if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER)
			{
				unit.SetAI(MAFIA.UNIT_AI_TYPE.EMPTY_AI, false);
			}	
			else
			if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.AI)
			{
				if(Singleton.Singleton<LocalUserData>.Instance.localHost == true)
				{
					Shooter shooter = unit as Shooter;
					try
					{ 
						// The behaviour tree name is parsed case-insensitively as a UNIT_AI_TYPE.
						// When no enum value matches, Enum.Parse throws ArgumentException and the
						// raw string is passed to the string overload of SetAI.
						MAFIA.UNIT_AI_TYPE aiController = (MAFIA.UNIT_AI_TYPE)System.Enum.Parse(typeof(MAFIA.UNIT_AI_TYPE), shooter.shooterBaseInfo.AIInfo.BehaviourTreePrefab, true);
						unit.SetAI(aiController, false);
					}
					catch(System.ArgumentException)
					{
						unit.SetAI(shooter.shooterBaseInfo.AIInfo.BehaviourTreePrefab, false);
					}
				}
				else
				{
					unit.SetAI(MAFIA.UNIT_AI_TYPE.EMPTY_AI, false);
				}
				
			}
			break;
		case MAFIA.BATTLE_OBJECT_TYPE.DRIVER:
			if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER && player.playerInfo.playerData.localUser == true)
			{
				unit.SetAI(MAFIA.UNIT_AI_TYPE.DRIVER_USER_AI_NORMAL, false);
			}	
			else if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER)
			{
				unit.SetAI(MAFIA.UNIT_AI_TYPE.EMPTY_AI, false);
			}	
			else if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.AI)
			{
				if(Singleton.Singleton<LocalUserData>.Instance.localHost == true)
				{
					unit.SetAI(MAFIA.UNIT_AI_TYPE.DRIVER_AI_NORMAL, false);
				}
				else
				{
					unit.SetAI(MAFIA.UNIT_AI_TYPE.EMPTY_AI, false);
				}
				
			}
			break;
		case MAFIA.BATTLE_OBJECT_TYPE.CAR:
			if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER && player.playerInfo.playerData.localUser == true)
			{
				unit.SetAI(MAFIA.UNIT_AI_TYPE.CAR_AI_NORMAL, false);
			}	
			else if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER)
			{
				unit.SetAI(MAFIA.UNIT_AI_TYPE.CAR_AI_NORMAL, false);
			}	
			else if(player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.AI)
			{
				unit.SetAI(MAFIA.UNIT_AI_TYPE.CAR_AI_NORMAL, false);
			}
			break;	
		case MAFIA.BATTLE_OBJECT_TYPE.GOLDTRUCK:
			unit.SetAI(MAFIA.UNIT_AI_TYPE.EMPTY_AI, false);
			break;
		}
	}

	/// <summary>
	/// An unknown player id gives false, after GetPlayer has logged the miss.
	/// </summary>
	public bool NeedSendNet(int playerId)
	{
		MAFIA.Player player = GetPlayer(playerId);

		if(player == null)
		{
			return false; 
		}	

		return NeedSendNet(player);
	}
	

	/// <summary>
	/// True for a local human user, or for an AI whose hostAI flag is set. Example: a remote human
	/// gives false, and an AI with hostAI set gives true.
	/// </summary>
	public bool NeedSendNet(MAFIA.Player player)
	{
		if((player.playerInfo.playerData.localUser == true && player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER) ||
			(player.playerInfo.playerData.hostAI == true && player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.AI))
		{
			return true;
		}
		return false;
	}
	public bool NeedSendNet(Unit unit)
	{
		return NeedSendNet(unit.player);
	}
	 
	/// <summary>
	/// Any value other than ENEMY, FRIENDLY included, maps to ENEMY.
	/// </summary>
	public MAFIA.BATTLE_TEAM GetOtherTeam(MAFIA.BATTLE_TEAM team)
	{
		if(team == MAFIA.BATTLE_TEAM.ENEMY)
			return MAFIA.BATTLE_TEAM.FRIENDLY;
		else
			return MAFIA.BATTLE_TEAM.ENEMY;
	}

	/// <summary>
	/// GUN is searched as SHOOTER, because guns are reached through their shooters. The matches are
	/// filtered by numeric teamNum, and for GUN each matching shooter's selectedGun is returned in
	/// place of the shooter.
	/// </summary>
	public List<BattleObject> GetBattleObject(bool inGameObject, int teamNum, MAFIA.BATTLE_OBJECT_TYPE unitType)
	{ 
		List<Unit> targetList = GetUnit(inGameObject, unitType == MAFIA.BATTLE_OBJECT_TYPE.GUN ? MAFIA.BATTLE_OBJECT_TYPE.SHOOTER : unitType);
		List<Unit> playerContains = new List<Unit>();
		List<BattleObject> container = new List<BattleObject>();
		
		for(int i = 0; i < targetList.Count; i++)
		{
			if(targetList[i].player.playerInfo.playerData.teamNum == teamNum)
			{
				playerContains.Add(targetList[i]);
			}
		}

		for(int i = 0; i < playerContains.Count; i++)
		{
			if(unitType == MAFIA.BATTLE_OBJECT_TYPE.GUN)
			{
				if(playerContains[i].GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER)
				{
					ShooterBase shooter = playerContains[i] as ShooterBase;
					if(shooter != null)
					{ 
						container.Add(shooter.gunManager.selectedGun); 
					}
				}
			}
			else
				container.Add(playerContains[i]);
		}  

		return container;
	}

	public Transform GetUnitPartTransform(int unitID, MAFIA.UNIT_PART partType)
	{
		Unit unit = GetUnit(unitID);
		return GetUnitPartTransform(unit, partType);
	}

	/// <summary>
	/// Shooters and drivers resolve parts from their animator bones, where CAR_BODY means the root
	/// bone, and cars resolve parts from their body and front or back pinpoints. Any other part or
	/// object type returns null.
	/// </summary>
	public Transform GetUnitPartTransform(Unit unit, MAFIA.UNIT_PART partType)
	{
		Transform partTransform = null;
		if(unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER || unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.DRIVER)
		{
			ShooterBase shooter = unit as ShooterBase;
			switch(partType)
			{
			case MAFIA.UNIT_PART.CAR_BODY:
				partTransform = shooter.mafiaAnimator.rootBone;
				break;
			case MAFIA.UNIT_PART.SHOOTER_HEADBONE:
				partTransform = shooter.mafiaAnimator.headBone;
				break;
			case MAFIA.UNIT_PART.SHOOTER_RIGHTUPPERARM:
				partTransform = shooter.mafiaAnimator.rightUpperArm;
				break;
			case MAFIA.UNIT_PART.SHOOTER_RIGHTFOREARM:
				partTransform = shooter.mafiaAnimator.rightForeArm;
				break;
			case MAFIA.UNIT_PART.SHOOTER_LEFTFOREARM:
				partTransform = shooter.mafiaAnimator.leftForeArm;
				break;
			case MAFIA.UNIT_PART.SHOOTER_SPINEBONE:
				partTransform = shooter.mafiaAnimator.spineBone;
				break;
			case MAFIA.UNIT_PART.SHOOTER_WEAPONBONE:
				partTransform = shooter.mafiaAnimator.weaponBone;
				break;
			case MAFIA.UNIT_PART.SHOOTER_WEAPONPARTBONE:
				partTransform = shooter.mafiaAnimator.weaponPartBone;
				break;
			case MAFIA.UNIT_PART.SHOOTER_WEAPONBONE_LEFT:
				partTransform = shooter.mafiaAnimator.weaponBone_left;
				break;
			case MAFIA.UNIT_PART.SHOOTER_WEAPONPARTBONE_LEFT:
				partTransform = shooter.mafiaAnimator.weaponPartBone_left;
				break;
			default:
				break;
			}
		}
		else if(unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.CAR)
		{
			MafiaCar car = unit as MafiaCar;
			switch(partType)
			{
			case MAFIA.UNIT_PART.CAR_BODY:
				partTransform = car.body.transform;
				break;
			case MAFIA.UNIT_PART.CAR_ENGINE:
				partTransform = car.pinpoint_front.transform;
				break;
			case MAFIA.UNIT_PART.CAR_TRUNK:
				partTransform = car.pinpoint_back.transform;
				break;
			default:
				break;
			}
		}
		return partTransform;
	}

	/// <summary>
	/// 맵에 설정된 StatusEffect를 객체에 붙이는 메서드
	/// </summary>
	/// <param name="player">적용할 플레이어 객체</param>
	public void SetMapStatusEffect(MAFIA.Player player)
	{
		// Each of the map's three status effect slots is applied, and only when both the battle
		// scene manager and its mapInfo exist.
		if(Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null && Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo != null)
		{ 
			_SetMapStatusEffect(player, Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.SE1_Target, Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.SE1_ID);
			_SetMapStatusEffect(player, Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.SE2_Target, Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.SE2_ID);
			_SetMapStatusEffect(player, Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.SE3_Target, Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.SE3_ID);
		}
	}

	void _SetMapStatusEffect(MAFIA.Player player, string target, uint seID)
	{
		if(player == null) return;
		// target is parsed case-insensitively; text that names no STATUSEFFECT_MAP_TARGETTYPE
		// value makes Enum.Parse throw ArgumentException.
		switch((MAFIA.STATUSEFFECT_MAP_TARGETTYPE)System.Enum.Parse(typeof(MAFIA.STATUSEFFECT_MAP_TARGETTYPE), target, true))
		{
		case MAFIA.STATUSEFFECT_MAP_TARGETTYPE.Shooter:
			ShooterBase shooter = player.GetMainShooter();
			// subId 0 makes AddStatusEffect use the unit's own holder; the gun cases below pass
			// the gun's ID so that holder is used instead.
			Singleton.Singleton<BattlePlayerManager>.Instance.AddStatusEffect(shooter.unitBaseInfo.nUnitId, 0, seID);
			break;
		case MAFIA.STATUSEFFECT_MAP_TARGETTYPE.Car:
			MafiaCar car = player.GetCar();
			Singleton.Singleton<BattlePlayerManager>.Instance.AddStatusEffect(car.unitBaseInfo.nUnitId, 0, seID);
			break;
		case MAFIA.STATUSEFFECT_MAP_TARGETTYPE.ShooterGunSlot1:
			ShooterBase shooterS1 = player.GetMainShooter();
			if(shooterS1 != null && shooterS1.gunManager.guns.ContainsKey(GunSlot.Slot1))
			{
				GunBase gun = shooterS1.gunManager.guns[GunSlot.Slot1];
				Singleton.Singleton<BattlePlayerManager>.Instance.AddStatusEffect(gun.Owner.unitBaseInfo.nUnitId, gun.gunInfo.ID, seID);
			}
			break;
		case MAFIA.STATUSEFFECT_MAP_TARGETTYPE.ShooterGunSlot2:
			ShooterBase shooterS2 = player.GetMainShooter();
			if(shooterS2 != null && shooterS2.gunManager.guns.ContainsKey(GunSlot.Slot2))
			{
				GunBase gun = shooterS2.gunManager.guns[GunSlot.Slot2];
				Singleton.Singleton<BattlePlayerManager>.Instance.AddStatusEffect(gun.Owner.unitBaseInfo.nUnitId, gun.gunInfo.ID, seID);
			}	
			break;
		case MAFIA.STATUSEFFECT_MAP_TARGETTYPE.ShooterGunAll:
			ShooterBase shooterGA = player.GetMainShooter();
			
			if(shooterGA != null)
			{
				GunBase iGun;
				foreach(var item in shooterGA.gunManager.guns)
				{
					iGun = item.Value;
					if(iGun != null)
						Singleton.Singleton<BattlePlayerManager>.Instance.AddStatusEffect(iGun.Owner.unitBaseInfo.nUnitId, iGun.gunInfo.ID, seID);
				}
			}
			break;
		}
	}

    /// <summary>
    /// Cancels skills only when enemyOnly is true, and then only for in-play units on the ENEMY
    /// team; with false, no unit is touched.
    /// </summary>
    public void StopAllSkills(bool enemyOnly  )
    {
        foreach(var item in InGameUnits)
        {
            if(item.Value != null)
            {
                if(item.Value.skillHolder != null && enemyOnly == true )
                {
                    if(item.Value.player.playerInfo.playerData.team == MAFIA.BATTLE_TEAM.ENEMY)
                    {
                        item.Value.skillHolder.CancleAll();
                    }
                }
               
            }
        }
    }
}
