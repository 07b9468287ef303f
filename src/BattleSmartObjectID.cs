/// <summary>
/// Identifies a battle smart object by creation type and Id, adding playerId only for USER-created
/// objects; the == and != operators both route through Equals.
/// </summary>
[System.Serializable]
public struct BattleSmartObjectID
{
    public SMARTOBJECT_CREATETYPE			type;
    public int								Id;
    public int								playerId;

    public bool Equals(BattleSmartObjectID infoId)
    {
        // The argument's type picks the fields compared: SERVER ids skip playerId, so two SERVER
        // ids with Id 5 and players 1 and 2 are equal.
        if (infoId.type == SMARTOBJECT_CREATETYPE.USER)
        {
            if (type == infoId.type && Id == infoId.Id && playerId == infoId.playerId)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (infoId.type == SMARTOBJECT_CREATETYPE.SERVER)
        {
            if (type == infoId.type && Id == infoId.Id)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Any other creation type never compares equal, even to itself.
        return false;
    }

    public static bool operator ==(BattleSmartObjectID p1, BattleSmartObjectID p2)
    {
        return p1.Equals(p2);
    }
    public static bool operator !=(BattleSmartObjectID p1, BattleSmartObjectID p2)
    {
        return !p1.Equals(p2);
    }
}
