/*
 * Grid cell that shows one accessory card for the accessory ID passed in as its cell data.
 * Selecting the cell notifies the owning grid and sends that ID to the linked accessory info view.
 * The card is built from the prefab on the first data update and reused after that.
 */
using UnityEngine;

public class CharacterAccessoryListCell : GridCellBase {
    public CharacterAccessoryCard prefabAccessoryCard;
    public CharacterAccessoryInfo accessoryInfo;
    private CharacterAccessoryCard _loadedAccessoryCard = null;

    private uint _currentAccID;

    public override void ProcessGridCellEvent(GridCellEvent gridEvent)
    {
        switch (gridEvent)
        {
            case GridCellEvent.Select:
                OnClickCell();
                break;
        }
    }

    protected override void UpdateCellData(object data)
    {
        if(_loadedAccessoryCard == null)
        {
            _loadedAccessoryCard = PluginUtil.Instantiate<CharacterAccessoryCard>(prefabAccessoryCard, this.transform);
        }

        // The cell data must be a boxed uint, because this unboxing cast throws for any other
        // type.
        _currentAccID = (uint)data;
        UpdateCellUI();
    }

    public void UpdateCellUI()
    {
        _loadedAccessoryCard.UpdateMyAccessoryCard(_currentAccID, true);
    }

    public void OnClickCell()
    {
        grid.ProcessGridBaseEvent(this, GridBaseEvent.Select);
        accessoryInfo.UpdateAccessory(_currentAccID);
    }
}
