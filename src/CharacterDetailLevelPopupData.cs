/*
 * Bundles a character's master ID, current level, maximum level and ownership flag, all set at
 * once by the constructor.
 */
using UnityEngine;

public partial class CharacterDetailLevelPopupData
{
    public uint masterID;
    public uint level;
    public uint maxLevel;
    public bool isMine;

    /// <summary>
    /// Each argument is stored unchanged in its matching field.
    /// </summary>
    public CharacterDetailLevelPopupData(uint master_id, uint character_level, uint max_level, bool is_mine)
    {
        masterID = master_id;
        level = character_level;
        maxLevel = max_level;
        isMine = is_mine;
    }
}
