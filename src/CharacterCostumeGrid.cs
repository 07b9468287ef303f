/*
 * Lists one character's costumes for the chosen slot, head or body, and marks which slot tabs hold
 * new costumes. UpdateCostumeList stores the character and builds the cells, and the head and body
 * selectors switch the slot and rebuild. After each rebuild the first worn costume is selected,
 * which redraws all cells and shows that costume on the character preview.
 */
using System.Linq;
using UnityEngine;

public class CharacterCostumeGrid : GridBase
{
    public GameObject objectNewHead;

    public GameObject objectNewBody;

    private DefsCostume.COSTUME_AVATA_TYPE currentCostumeType = DefsCostume.COSTUME_AVATA_TYPE.Head;

    private uint currentCharacterID;

    private void OnEnable()
    {
        // Each time the grid is enabled it starts on the head slot; the cells are rebuilt only by
        // the next UpdateCostumeList call or slot selection.
        this.currentCostumeType = DefsCostume.COSTUME_AVATA_TYPE.Head;
    }

    public void UpdateCostumeList(uint characterID)
    {
        this.currentCharacterID = characterID;
        this.UpdateCells();

        _UpdateNewCostume();
    }

    private void _UpdateNewCostume()
    {
        this.objectNewHead.SetActive(false);
        this.objectNewBody.SetActive(false);

        // Saved new costume IDs are looked up in the master table; IDs with no master record are
        // skipped, and only costumes of the current character light a tab marker.
        uint[] newCostumes = SLUD.LoadSavedNewRewardData(DefsReward.RewardType.COSTUME);

        if (newCostumes != null)
        {
            for (int i = 0; i < newCostumes.Length; ++i)
            {
                var costumeInfo = MasterTable.Instance.GetMasterCostumeInfo(newCostumes[i]);

                if (costumeInfo == null)
                {
                    continue;
                }

                if (costumeInfo.CharacterID_TCharacter_CharacterID == this.currentCharacterID)
                {
                    if (costumeInfo.CostumeType == DefsCostume.COSTUME_AVATA_TYPE.Head)
                    {
                        this.objectNewHead.SetActive(true);
                    }
                    else if (costumeInfo.CostumeType == DefsCostume.COSTUME_AVATA_TYPE.Body)
                    {
                        this.objectNewBody.SetActive(true);
                    }
                }
            }
        }
        else
        {
            this.objectNewHead.SetActive(false);
            this.objectNewBody.SetActive(false);
        }
    }

    public void SelectCostumeHead()
    {
        this.currentCostumeType = DefsCostume.COSTUME_AVATA_TYPE.Head;
        this.UpdateCells();
    }

    public void SelectCostumeBody()
    {
        this.currentCostumeType = DefsCostume.COSTUME_AVATA_TYPE.Body;
        this.UpdateCells();
    }

    public void UpdateCells()
    {
        this.ClearChilds();

        // A character with no entry in the classified table leaves the grid empty after the clear.
        if (MasterTableClassified.Instance.shop_costume_classified.ContainsKey(this.currentCharacterID) == false)
        {
            return;
        }

        // Cells are shown in ascending Order; for example, costumes with Order 3, 1 and 2 appear
        // as 1, 2, 3.
        this.AddCells(MasterTableClassified.Instance.shop_costume_classified[this.currentCharacterID]
            .Where(x => x.MasterData.CostumeType == this.currentCostumeType)
            .Select(x => new CharacterCostumeCellData(x))
            .OrderBy(x => x.costumeInfo.Order).ToArray());

        this.ResetPosition();

        // Selects the first cell whose costume is worn; if no costume is worn, nothing is
        // selected.
        for (int i = 0; i < this.cellList.Count; ++i)
        {
            var costumeCell = this.cellList[i] as CharacterCostumeCell;

            if (costumeCell.IsEquippedCostume() == true)
            {
                costumeCell.ProcessGridCellEvent(GridCellEvent.Select);
                break;
            }
        }
    }

    /// <summary>
    /// A cell calls this when it is selected, so that every cell redraws and drops its selection
    /// mark.
    /// </summary>
    public void UpdateInfo()
    {
        for (int i = 0; i < this.cellList.Count; ++i)
        {
            var costumeCell = this.cellList[i] as CharacterCostumeCell;
            costumeCell.UpdateCostumeCell();
        }
    }
}
