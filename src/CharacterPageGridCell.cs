/*
 * Adds a new-character marker to a page grid cell and removes the saved new flag once the player
 * views that character's page.
 */
using UnityEngine;

public class CharacterPageGridCell : PageGridCell 
{
    public GameObject objectNew;

    private CharacterPageGridCellData charPageCellData;

    private bool lastCurrent = false;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void UpdateCellData(object data)
    {
        base.UpdateCellData(data);

        this.charPageCellData = data as CharacterPageGridCellData;

        // Data of any other type is logged, and the marker is left as it was.
        if (this.charPageCellData == null)
        {
            MafiaDebug.Debug.LogError("Invalid CharacterPageGridCellData");
            return;
        }

        this.objectNew.SetActive(SLUD.IsSavedNewRewardData(DefsReward.RewardType.CHARACTER, this.charPageCellData.CharacterID));
    }

    public override void UpdateIndicator(bool isCurrent)
    {
        // Only a change of the current page acts; lastCurrent starts false, so a first call with
        // false does nothing.
        if (isCurrent != this.lastCurrent)
        {
            if (isCurrent == true)
            {
                // Becoming current removes the saved new flag but leaves the marker visible; the
                // marker is hidden only when the page stops being current.
                GameDataManager.RemoveData(
                    "NewCharacter",
                    new uint[] { this.charPageCellData.CharacterID });
            }
            else
            {
                this.objectNew.SetActive(false);
            }

            this.lastCurrent = isCurrent;
        }

        base.UpdateIndicator(isCurrent);
    }
}
