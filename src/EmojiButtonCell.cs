/*
 * Grid cell for one emoji: shows its icon, plays it for the local player and sends the emoji index
 * to the battle server when pressed.
 */
using UnityEngine;
using MasterData;

public class EmojiButtonCell : GridCellBase
{
    public UITexture texture;

    public UIButton button;

    private EmojiButtonCellData emojiData;

    protected override void UpdateCellData(object data)
    {
        // The data must be an EmojiButtonCellData; any other type leaves emojiData null and the
        // next line throws.
        emojiData = (data as EmojiButtonCellData);
        texture.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(emojiData.emoji.Icon_AssetBundleName, emojiData.emoji.Icon_Rtexture, LoadedAssetType.UIElement);
    }

    public void OnShowEmoji()
    {
        emojiData.userPlayer.Emoji(emojiData.emoji_idx);
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendEmoji(emojiData.userPlayer.playerInfo.playerData.player_id, emojiData.emoji_idx, false);
    }

    public void SetEnable(bool value)
    {
        // Only the UIButton component is switched, so the icon stays visible while presses are
        // blocked.
        button.enabled = value;
    }
}
