/*
 * Queues requests to build battle player objects, builds them from a prefab, and pools the
 * inactive results per SpawnInfoId until they are taken out. Requests enter through AddLoadPlayer
 * or AddLoadTablePlayer and are built in one pass by LoadPlayer(), while LoadPlayer(info) builds
 * one request without touching the queue. Each built player is parked under the players root,
 * recorded in _createdPlayer, and passed to BattlePlayerManager.AwakePlayer when its request asks
 * for immediate spawn. GetPlayer removes the oldest pooled player for a spawn, whereas
 * GetImmediatlyPlayer only reads the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;
using MafiaPacket;
using MAFIA;

/// <summary>
/// One load request: the spawn key, the player info used to pick and fill the prefab, whether to
/// awake the player right after loading, a callback copied into the pool entry, and the unit ids
/// passed on to AwakePlayer.
/// </summary>
public class BattlePlayerLoaderInfo
{
    public SpawnInfoId spawnInfo;
    public cPlayerInfo playerInfo;
    public bool spawnImmeatly;
    public System.Action onCreated;

    public UnitIDInfo unitIdInfo;

    public BattlePlayerLoaderInfo()
    {

    }

    public BattlePlayerLoaderInfo(SpawnInfoId SpawnInfo, cPlayerInfo info,
        bool immeatlySpawn, System.Action createdCallback, UnitIDInfo unitIDInfo = null)
    {
        spawnInfo = SpawnInfo;
        playerInfo = info;
        spawnImmeatly = immeatlySpawn;
        onCreated = createdCallback;
        this.unitIdInfo = unitIDInfo;
    }
}

/// <summary>
/// Pool entry for one built player, keeping the request's immediate-spawn flag and callback next to
/// the object.
/// </summary>
public class CreatePlayerInfo
{
    public Player myPlayer;
    public bool spawnImmeatly;
    public System.Action onCreated;
    public CreatePlayerInfo()
    {
    }
    public CreatePlayerInfo(Player player, bool immeatlySpawn, System.Action createdCallback)
    {
        myPlayer = player;
        spawnImmeatly = immeatlySpawn;
        onCreated = createdCallback;
    }
}

public class BattlePlayerLoader : Singleton<BattlePlayerLoader>
{
    List<BattlePlayerLoaderInfo> _reqReadyPlayerInfo = new List<BattlePlayerLoaderInfo>();			//생성을 요구한 플레이어의 dummy List
    Dictionary<SpawnInfoId, List<CreatePlayerInfo>> _createdPlayer = new Dictionary<SpawnInfoId, List<CreatePlayerInfo>>();	//LoadPlayer를 통해 생성된 플레이어.

    public void Reset()
    {
        _reqReadyPlayerInfo.Clear();
        _createdPlayer.Clear();
    }

    public void AddLoadTablePlayer(SpawnInfoId spawnId, bool spawnImmeatly, System.Action onCreated)
    {
        // Only minion spawns are built from the table, looking up the player row by spawn_id as
        // uint; any other spawn type is ignored and no request is queued.
        if (spawnId.spawn_type == SpawnTypeEnum.Minion)
        {
            BattlePlayerLoaderInfo data = new BattlePlayerLoaderInfo();
            data.spawnInfo = spawnId;
            cPlayerInfo playerInfo = Singleton<CSVManager>.Instance.playerTable.TocPlayerInfo((uint)spawnId.spawn_id);
            data.playerInfo = playerInfo;
            data.spawnImmeatly = spawnImmeatly;
            data.onCreated = onCreated;
            AddLoadPlayer(data);
        }
    }

    public void AddLoadPlayer(BattlePlayerLoaderInfo spawnId)
    {
        if (spawnId == null)
        {
            return;
        }

        // Contains compares references here, so the same request object is queued once, while two
        // separate objects with equal fields are both queued.
        if (!_reqReadyPlayerInfo.Contains(spawnId))
        {
            _reqReadyPlayerInfo.Add(spawnId);
        }
    }
    /// <summary>
    /// 요청이 들어온 플레이어 스폰 id 데이터를 토대로 플레이어 프리팹을 로드하고 Active를 false 시켜 pool에 넣어줍니다.
    /// </summary>
    /// <returns></returns>
    public List<Player> LoadPlayer()
    {
        List<Player> myPlayers = new List<Player>();
        // Requests are built in queue order and the returned list follows that order; the queue is
        // emptied afterwards, so a second call with no new requests returns an empty list.
        for (int i = 0; i < _reqReadyPlayerInfo.Count; ++i)
        {
            myPlayers.Add(_LoadPlayer(_reqReadyPlayerInfo[i]));
        }

        _reqReadyPlayerInfo.Clear();

        return myPlayers;
    }
    public Player LoadPlayer(BattlePlayerLoaderInfo loadInfo)
    {
        return _LoadPlayer(loadInfo);
    }

    private Player _LoadPlayer(BattlePlayerLoaderInfo loadInfo)
    {
        // Whether the player belongs to the local user selects the prefab path and is also passed
        // to Setup.
        bool _isMyPlayer = Singleton<BattlePlayerInfoHolder>.Instance.IsMyPlayer(loadInfo.playerInfo.playerData.player_id);
        GameObject playerOrigin = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(
            "battle__player",
            MAFIA.PathGetter.GetBattlePlayerPath(_isMyPlayer),
            LoadedAssetType.PlayerPrefab);
        if (playerOrigin == null)
            Debug.LogError(string.Format("Can't Load Player Prefab!! : {0}", "battle__player"));
        GameObject playerInstance = (GameObject)GameObject.Instantiate(playerOrigin);
        Player player = playerInstance.GetComponent<Player>();
        player.playerInfo = loadInfo.playerInfo;
        player.Setup(_isMyPlayer);
        player.gameObject.SetActive(false);
        player.transform.parent = Singleton<GameManager>.Instance.inGameFolders.playersRoot;

        // The player is pooled before AwakePlayer runs, so it is already recorded under its spawn
        // key when that call is made.
        _AddPool(loadInfo, player);

        if (loadInfo.spawnImmeatly)
        {
            Singleton<BattlePlayerManager>.Instance.AwakePlayer(loadInfo.spawnInfo, loadInfo.unitIdInfo);
        }
        return player;
    }

    /// <summary>
    /// 즉시 풀에서 뺀 다음 게임에 올릴 플레이어를 가지고 오는 함수.
    /// </summary>
    /// <returns></returns>
    public List<Player> GetImmediatlyPlayer()
    {
        List<Player> immediatlyLoadPlayer = new List<Player>();

        var it = _createdPlayer.GetEnumerator();
        CreatePlayerInfo createdInfo = null;
        while (it.MoveNext())
        {
            // Every pooled entry flagged for immediate spawn is collected across all keys; entries
            // stay in the pool, so later calls return them again until GetPlayer removes them.
            for (int i = 0; i < it.Current.Value.Count; ++i)
            {
                createdInfo = it.Current.Value[i];
                if (createdInfo != null)
                {
                    if (createdInfo.spawnImmeatly)
                    {
                        immediatlyLoadPlayer.Add(createdInfo.myPlayer);
                    }
                }
            }
        }

        return immediatlyLoadPlayer;
    }

    /// <summary>
    /// 로딩되어 있는 플레이어를 리턴합니다.
    /// 사용한 플레이어는 pool에서 사라집니다.
    /// </summary>
    /// <param name="spawnID"></param>
    /// <returns></returns>
    public Player GetPlayer(SpawnInfoId spawnID)
    {
        return _EraseAtPool(spawnID);
    }

    void _AddPool(BattlePlayerLoaderInfo loadInfo, Player player)
    {
        if (loadInfo == null)
        {
            return;
        }

        CreatePlayerInfo createPlayerInfo = new CreatePlayerInfo();
        createPlayerInfo.myPlayer = player;
        createPlayerInfo.onCreated = loadInfo.onCreated;
        createPlayerInfo.spawnImmeatly = loadInfo.spawnImmeatly;

        // Players for the same spawn are appended, so one key can hold several loaded players in
        // load order.
        if (!_createdPlayer.ContainsKey(loadInfo.spawnInfo))
        {
            List<CreatePlayerInfo> myPlayers = new List<CreatePlayerInfo>();
            myPlayers.Add(createPlayerInfo);
            _createdPlayer.Add(loadInfo.spawnInfo, myPlayers);
        }
        else
        {
            List<CreatePlayerInfo> myPlayers = _createdPlayer[loadInfo.spawnInfo];
            myPlayers.Add(createPlayerInfo);
        }
    }

    //GetPlayer시 내부적으로 플레이어 pool에서 즉시제거.
    Player _EraseAtPool(SpawnInfoId id)
    {
        Player player = null;
        if (_createdPlayer.ContainsKey(id))
        {
            List<CreatePlayerInfo> players = _createdPlayer[id];
            if (players == null || players.Count <= 0)
            {
                return player;
            }
            // Removal is first in, first out: with two players loaded for one spawn, the first
            // GetPlayer returns the earlier one and the second empties the list and drops the key.
            // With nothing pooled for the spawn, null is returned.
            player = players[0].myPlayer;

            players.RemoveAt(0);
            if (players.Count <= 0)
            {
                _createdPlayer.Remove(id);
            }
        }
        return player;
    }

    /// <summary>
    /// Finds the first pooled player still in the DISABLE state without removing it; returns null
    /// if none.
    /// </summary>
    Player _GetPool(SpawnInfoId id)
    {
        Player player = null;
        if (_createdPlayer.ContainsKey(id))
        {
            List<CreatePlayerInfo> players = _createdPlayer[id];
            if (players == null || players.Count <= 0)
            {
                return player;
            }

            for (int i = 0; i < players.Count; ++i)
            {
                // Entries whose player object is null are skipped rather than read.
                if (players[i].myPlayer != null)
                {
                    if (players[i].myPlayer.state.GetState() == STATE_PAYER.DISABLE)
                    {
                        player = players[i].myPlayer;
                        break;
                    }
                }
            }
        }
        return player;
    }
}
