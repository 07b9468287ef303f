/*
 * Holds a received friendly battle challenge for ResponseFriendlyBattlePopup. The constructor
 * takes the sender's details under from_ names and stores them as the target, while to_user_id
 * becomes myAccountID. Level, fame, map ID and family mark arrive as ints and are cast to uint;
 * game_type stays an int because the popup passes it to the balance selector and
 * WasStartFriendlyBattle.
 */
using UnityEngine;

public class ResponseFriendlyBattlePopupData
{
    public ulong targetAccountID;
    public string targetNickName;
    public uint targetLevel;
    public uint targetFame;

    public ulong myAccountID;
    public uint mapID;

    public int gameType;

    public ulong matchIDX;

    public string targetFamilyName;
    public uint targetFamilyMarkID;

    public ResponseFriendlyBattlePopupData(ulong from_user_id, string from_name, int from_Lv, int from_fame, ulong to_user_id, int mapid, int game_type, ulong match_idx, string from_familyName, int from_family_mark_id)
    {
        targetAccountID = from_user_id;
        targetNickName = from_name;
        targetLevel = (uint)from_Lv;
        targetFame = (uint)from_fame;

        myAccountID = to_user_id;
        mapID = (uint)mapid;

        gameType = game_type;

        matchIDX = match_idx;

        targetFamilyName = from_familyName;
        targetFamilyMarkID = (uint)from_family_mark_id;
    }
}
