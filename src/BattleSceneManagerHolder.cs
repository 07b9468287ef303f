/*
 * Owns at most one battle scene manager at a time and routes battle-wide queries, per-frame ticks
 * and exit calls to it. OpenBattle first tears down any running battle through ClearBattleData.
 * That resets shared singletons (object pools, game, player, player info and received network
 * data) and then destroys the old manager object. It then builds a new child GameObject with the
 * manager component for the requested type, stamps its battleType and calls Init with the caller's
 * data. The forwarding methods do nothing while no manager is open, and the type queries read the
 * stamped battleType.
 */
using UnityEngine;
using MafiaDebug;
using MafiaPacket;

public class BattleSceneManagerHolder: MonoBehaviour
{
    /// <summary>
    /// Null when no battle is open. Only OpenBattle sets it and only CloseBattle clears it.
    /// </summary>
    protected BattleSceneManagerBase selectedBattleManager;

    public BattleSceneManagerBase GetManager
    {
        get { return selectedBattleManager; }
    }
    /// <summary>
    /// Requires an open battle, because it dereferences selectedBattleManager with no null check.
    /// </summary>
    public NetControllerBase GameSceneNetCtrl
    {
        get { return selectedBattleManager.GetNetController(); }
    }
	
	public BattleType GetNowBattleType()
	{
		if(selectedBattleManager == null)
			return BattleType.NONE;
		
		return selectedBattleManager.battleType;
	}

    /// <summary>
    /// NONE and any unlisted type count as PVE, so this returns true while no battle is open.
    /// Tutorial is PVE here, yet IsPvpBattle also counts it as PvP.
    /// </summary>
    public bool IsPVE()
    {
        switch (GetNowBattleType())
        {
            case BattleType.NONE:
            case BattleType.Tutorial:
            case BattleType.PVE_TableBattle:
            case BattleType.PVE_Story:
            case BattleType.PVE_Sponsor:
            case BattleType.PVE_Test:
            case BattleType.PVE_Local_Test:
                return true;
            case BattleType.PVP_User:
            case BattleType.PVP_AI:
            case BattleType.PVP_FamilyBattle:
            case BattleType.PVP_Friendlybattle:
            case BattleType.Normal_AI:
            case BattleType.PVP_Challenge:
            case BattleType.PVP_AI_Test:
            case BattleType.PVP_CoOp:
                return false;
            default:
                return true;
        }
    }
    public string GetBattleTypeName()
    {
        string path;
        // Reads the type through GameManager's holder rather than this instance's field, so that
        // holder must have an open manager. Every branch yields the same name.
        switch (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleType)
        {
            case BattleType.PVE_TableBattle:
                path = "DuelG";
                break;
            case BattleType.PVP_AI:
            case BattleType.PVP_AI_Test:
            case BattleType.PVE_Test:
                path = "DuelG";
                break;
            case BattleType.Tutorial:
            case BattleType.PVP_User:
            case BattleType.PVP_FamilyBattle:
            case BattleType.PVP_Friendlybattle:
            case BattleType.PVP_CoOp:
            case BattleType.PVP_Challenge:
                path = "DuelG";
                break;
            default:
                path = "DuelG";
                break;
        }
        return path;
    }

    public bool IsPvpBattle()
    {
        if (null == selectedBattleManager)
            return false;

        // PVP_FamilyBattle, PVP_Friendlybattle and Normal_AI fall to the default and return false
        // here, and IsPVE returns false for them too.
        switch (selectedBattleManager.battleType)
        {
            case BattleType.Tutorial:
            case BattleType.PVP_User:
            case BattleType.PVP_AI:
            case BattleType.PVP_AI_Test:
            case BattleType.PVP_CoOp:
            case BattleType.PVP_Challenge:
                return true;
            default:
                return false;
        }
    }

    public BattleSceneManagerBase OpenBattle(BattleType battleType, object sendData = null)
    {
        // The full cleanup runs only when a battle already exists. With no battle open, this goes
        // straight to creation.
        if(selectedBattleManager != null)
        {
            ClearBattleData();
        }

        selectedBattleManager = _CreatesManager(battleType, sendData);

        return selectedBattleManager;
    }

    public void ClearBattleData()
    {
        // Shared singleton state is reset first, and CloseBattle destroys the manager object last.
        Singleton.Singleton<mfObjectPoolManager>.Instance.ClearAll();
        Singleton.Singleton<GameManager>.Instance.ClearBattleData();
        Singleton.Singleton<BattlePlayerManager>.Instance.OnQuitBattle();
        Singleton.Singleton<BattlePlayerInfoHolder>.Instance.Clear();
        Singleton.Singleton<NetworkRsvDataHolder>.Instance.ClearBattleData();
        CloseBattle();
    }

    public void CloseBattle()
    {
        if(null != selectedBattleManager)
        {
            // DestroyImmediate removes the object at once rather than at the end of the frame, so
            // the old manager is gone before OpenBattle creates its replacement in the same call.
            selectedBattleManager.gameObject.SetActive(false);
            DestroyImmediate(selectedBattleManager.gameObject);
            selectedBattleManager = null;
        }
    }

    BattleSceneManagerBase _CreatesManager(BattleType type, object sendData)
    {
        BattleSceneManagerBase manager = null;

        GameObject managerGameObj = new GameObject();

        switch (type)
        {
            case BattleType.PVP_User:
                manager = managerGameObj.AddComponent<BattleSceneManager_PvP_User>();
                managerGameObj.name = typeof(BattleSceneManager_PvP_User).Name;
                break;
            case BattleType.PVP_CoOp:
                manager = managerGameObj.AddComponent<BattleSceneManager_PvP_CoOp>();
                managerGameObj.name = typeof(BattleSceneManager_PvP_CoOp).Name;
                break;
            case BattleType.PVP_AI:
                manager = managerGameObj.AddComponent<BattleSceneManager_PvP_AI>();
                managerGameObj.name = typeof(BattleSceneManager_PvP_AI).Name;
                break;
            case BattleType.PVP_AI_Test:
                manager = managerGameObj.AddComponent<BattleSceneManager_PvP_AI_Test>();
                managerGameObj.name = typeof(BattleSceneManager_PvP_AI_Test).Name;
                break;
            case BattleType.PVE_Test:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVE_Test>();
                managerGameObj.name = typeof(BattleSceneManager_PVE_Test).Name;
                break;
            case BattleType.PVE_TableBattle:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVE_TableBattle>();
                managerGameObj.name = typeof(BattleSceneManager_PVE_TableBattle).Name;
                break;
            case BattleType.PVE_Story:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVE_Story>();
                managerGameObj.name = typeof(BattleSceneManager_PVE_Story).Name;
                break;
            case BattleType.PVE_Local_Test:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVE_LocalTest>();
                managerGameObj.name = typeof(BattleSceneManager_PVE_LocalTest).Name;
                break;
            case BattleType.PVE_Sponsor:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVE_Sponsor>();
                managerGameObj.name = typeof(BattleSceneManager_PVE_Sponsor).Name;
                break;
            case BattleType.PVP_FamilyBattle:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVP_Friend_Family>();
                managerGameObj.name = typeof(BattleSceneManager_PVP_Friend_Family).Name;
                break;
            case BattleType.PVP_Friendlybattle:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVP_Friend>();
                managerGameObj.name = typeof(BattleSceneManager_PVP_Friend).Name;
                break;
            case BattleType.Normal_AI:
                manager = managerGameObj.AddComponent<BattleSceneManager_Normal_AI>();
                managerGameObj.name = typeof(BattleSceneManager_Normal_AI).Name;
                break;
            case BattleType.PVP_Challenge:
                manager = managerGameObj.AddComponent<BattleSceneManager_PVP_Challenge>();
                managerGameObj.name = typeof(BattleSceneManager_PVP_Challenge).Name;
                break;
            // Unmapped types such as NONE or Tutorial only log an error: manager stays null and
            // the object keeps its default name.
            default:
                MafiaDebug.Debug.LogError("Cant create BattleManager!!");
                break;
        }

        // Co-op gets its own manager component but is stamped as PVP_User, so the type queries
        // treat it as a user PvP battle; for example, IsPvpBattle returns true through the
        // PVP_User case.
        if(type == BattleType.PVP_CoOp)
        {
            manager.battleType = BattleType.PVP_User;
        }
        else
        {
            manager.battleType = type;
        }
        
        // The object is parented under this holder before Init runs, so Init already sees it in
        // place.
        managerGameObj.transform.parent = this.transform;
        manager.Init(sendData);
        return manager;
    }
    
    void Awake()
    {}

    void Destory()
    {}

    public void SendEndPacket()
    {
        if (selectedBattleManager != null)
        {
            selectedBattleManager.SendEndPacket();
        }
    }
	/// <summary>
	/// Sends the running battle back to the lobby zone, and does nothing with no battle open.
	/// </summary>
	public void Quit()
	{
        if (selectedBattleManager != null)
        {
            selectedBattleManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
        }
	}

    /// <summary>
    /// Forwards the externally supplied frame delta to the running manager and is ignored while no
    /// battle is open.
    /// </summary>
    public void GameUpdate(float dt)
    {
        if (selectedBattleManager != null)
        {
            selectedBattleManager.GameUpdate(dt);
        }
    }

    public void GameFixedUpdate(float dt)
    {
        if (selectedBattleManager != null)
        {
            selectedBattleManager.GameFixedUpdate(dt);
        }
    }
}
