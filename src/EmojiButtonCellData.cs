/*
 * Per-cell data for an emoji button: the emoji's index in the sorted list, the sending player and
 * its master record.
 */
using MasterData;

public class EmojiButtonCellData 
{
    public int emoji_idx;

    public MAFIA.Player userPlayer;

    public MasterData.MasterEmoji emoji;

    public EmojiButtonCellData(int id, MAFIA.Player player, MasterData.MasterEmoji emo)
    {
        emoji_idx = id;
        userPlayer = player;
        emoji = emo;
    }
}
