/*
 * Holds the gacha member results that MemberBuyResultPopup shows one card at a time.
 */
using UnityEngine;

public class MemberBuyResultPopupData
{
    public MasterData.WasObject_GachaMemberInfo[] gachaMember;
    public MemberBuyResultPopupData(MasterData.WasObject_GachaMemberInfo[] gacha)
    {
        gachaMember = gacha;
    }
}
