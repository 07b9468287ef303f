/*
 * Shows an accessory's stats before and after its latest level, side by side, above its name drawn
 * in its rarity grade. The old side uses the current level minus one.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessoryStatDiff : MonoBehaviour {
    public LabelGrade labelAccName;
    public CharacterAccessoryStatDiffInfo oldStat;
    public CharacterAccessoryStatDiffInfo newStat;

    public void UpdateCharacterAccessory(uint accID)
    {
        var localAccessory = Singleton.Singleton<LocalUserData>.Instance.GetCharacterAccessory(accID);
        if(localAccessory == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Invalid Accessory ID - {0}", accID);
            return;
        }

        // For example, an accessory at level 5 shows level 4 on the old side and level 5 on the
        // new side.
        oldStat.UpdateCharacterAccessory(accID, localAccessory.acc_level - 1);
        newStat.UpdateCharacterAccessory(accID, localAccessory.acc_level);
        labelAccName.SetLabel(localAccessory.MasterData.GetAccessoryName(), localAccessory.MasterData.Rarity_TAccRarity_ID);
    }
}
