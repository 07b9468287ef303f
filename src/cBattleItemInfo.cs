/// <summary>
/// Holds a consumable item's action type, item type, level and maximum count, the last two starting
/// at 0. Clone copies all four fields through the protected copy constructor.
/// </summary>
public class cBattleItemInfo
{
    public MAFIA.ConsumableItemActionType_new itemActionType;            // 아이템 액션 클래스 어떤 클래스 만들어서 넣을건지
    public MAFIA.ConsumableItemType_new itemType;
    public uint itemLevel = 0;
    public uint MaxCount = 0;

    public cBattleItemInfo()
    {
    }

    protected cBattleItemInfo(cBattleItemInfo that)
    {
        this.itemActionType = that.itemActionType;
        this.itemType = that.itemType;
        this.itemLevel = that.itemLevel;
        this.MaxCount= that.MaxCount;
    }

    public virtual cBattleItemInfo Clone()
    {
        return new cBattleItemInfo(this);
    }
}
