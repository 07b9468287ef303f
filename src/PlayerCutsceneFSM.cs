/*
 * Holds one PlayerCutsceneData per cutscene slot for a player and plays a slot on request.
 * CreateFsmData loads the player's cutscene prefab by name, instantiates it, binds it to the
 * player as Owner and parents it under the player. Awake disables every assigned slot. PlayCutsene
 * looks up the slot for a type, initialises it with Owner and enables it, and returns false for a
 * slot left unassigned.
 */
using Singleton;
using UnityEngine;

public class PlayerCutsceneFSM : MonoBehaviour
{
    /// <summary>
    /// Values are explicit: APPEAR and DISAPPEAR are 1 and 2 and the events are 101 to 105, so any
    /// cast from int must use these numbers.
    /// </summary>
    public enum CUTSCENE_TYPE
    {
        APPEAR     = 1,
        DISAPPEAR  = 2,
        EVENT01    = 101,
        EVENT02    = 102,
        EVENT03    = 103,
        EVENT04    = 104,
        EVENT05    = 105
    }
    public MAFIA.Player Owner;

    public PlayerCutsceneData appearFsmData;
    public PlayerCutsceneData disappearFsmData;

    public PlayerCutsceneData event01FsmData;
    public PlayerCutsceneData event02FsmData;
    public PlayerCutsceneData event03FsmData;
    public PlayerCutsceneData event04FsmData;
    public PlayerCutsceneData event05FsmData;

    /// <summary>
    /// Returns null when the player is null, when the cutscene name is empty, or when the asset
    /// does not load.
    /// </summary>
    public static PlayerCutsceneFSM CreateFsmData(MAFIA.Player player)
    {
        if (player == null)
        {
            return null;
        }

        cPlayerData playerData  = player.playerInfo.playerData;
        PlayerCutsceneFSM result = null;

        GameObject asset = null;

        var name = playerData.playerCutsceneName;
        if (!string.IsNullOrEmpty(name) )
        {
            // Loaded with the fixed group name battle__cutscene__player and the player's
            // playerCutsceneName as the asset name.
            asset = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__cutscene__player", name, LoadedAssetType.Prefab);

            if (asset != null)
            {
                // Awake runs inside Instantiate for an active prefab, so all slots are already
                // disabled before Owner is set.
                asset = Object.Instantiate(asset);

                result = asset.GetComponent<PlayerCutsceneFSM>();
                result.Owner = player;
                result.transform.parent = player.transform;
            }
        }

        return result;
    }

    /// <summary>
    /// Starts with every assigned slot disabled, so none plays until PlayCutsene enables it.
    /// </summary>
    void Awake()
    {
        _DisableAll();
    }

    public bool PlayCutsene(CUTSCENE_TYPE type)
    {
        return _playFsm(GetCutsceneData(type));
    }

    /// <summary>
    /// Any type not listed returns null, which PlayCutsene reports as false.
    /// </summary>
    public PlayerCutsceneData GetCutsceneData(CUTSCENE_TYPE type)
    {
        if (type == CUTSCENE_TYPE.APPEAR)
        {
            return appearFsmData;
        }
        else if (type == CUTSCENE_TYPE.DISAPPEAR)
        {
            return disappearFsmData;
        }
        else if (type == CUTSCENE_TYPE.EVENT01)
        {
            return event01FsmData;
        }
        else if (type == CUTSCENE_TYPE.EVENT02)
        {
            return event02FsmData;
        }
        else if (type == CUTSCENE_TYPE.EVENT03)
        {
            return event03FsmData;
        }
        else if (type == CUTSCENE_TYPE.EVENT04)
        {
            return event04FsmData;
        }
        else if (type == CUTSCENE_TYPE.EVENT05)
        {
            return event05FsmData;
        }

        return null;
    }

    /// <summary>
    /// InitData receives Owner before Enable; Owner is set by CreateFsmData, so on any other
    /// creation path it must be assigned before playing.
    /// </summary>
    private bool _playFsm(PlayerCutsceneData data)
    {
        if (data == null)
        {
            return false;
        }

        data.InitData(Owner);
        data.Enable();
        return true;
    }

    private void _DisableAll()
    {
        if (appearFsmData != null)
        {
            appearFsmData.Disable();
        }
        if (disappearFsmData != null)
        {
            disappearFsmData.Disable();
        }
        if (event01FsmData != null)
        {
            event01FsmData.Disable();
        }
        if (event02FsmData != null)
        {
            event02FsmData.Disable();
        }
        if (event03FsmData != null)
        {
            event03FsmData.Disable();
        }
        if (event04FsmData != null)
        {
            event04FsmData.Disable();
        }
        if (event05FsmData != null)
        {
            event05FsmData.Disable();
        }
    }

}
