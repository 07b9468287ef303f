/// <summary>
/// Plain request payload classes derived from REQ_Base, each adding only the public fields one
/// request kind needs; the field-less types rely entirely on whatever REQ_Base carries.
/// </summary>
public class REQ_START_FRIENDLY_BATTLE : REQ_Base
{
    public int tier_id;
}

public class REQ_END_FRIENDLY_BATTLE : REQ_Base
{
    public string room_id;
}

public class REQ_GET_FRIENDLY_BATTLE_USER_INFO : REQ_Base
{
    public ulong battle_account_idx;
}

public class REQ_INCREASE_LOBBY_COUNT : REQ_Base
{
}

public class REQ_GET_QUEST : REQ_Base
{
}

public class REQ_GET_QUEST_REWARD : REQ_Base
{
    public uint type;
    public uint quest_idx;
}

/// <summary>
/// Unlike the quest reward request, this names a progress step through group_id and step rather
/// than a single quest_idx.
/// </summary>
public class REQ_GET_QUEST_PROGRESS_REWARD : REQ_Base
{
    public uint type;
    public uint group_id;
    public uint step;
}

public class REQ_GET_QUEST_REWARD_BY_MONEY : REQ_Base
{
    public uint type;
    public uint quest_idx;
}

public class REQ_UPGRADE_PVP_BOX_BY_GEM : REQ_Base
{
    public uint league_pvp_box_idx;
}
