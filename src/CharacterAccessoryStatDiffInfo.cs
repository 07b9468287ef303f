/*
 * Fills one side of a level comparison: the level label and up to three effect lines taken from
 * the master accessory row for a given ID and level. A line is hidden when its skill has no stat.
 * All three lines are hidden when no row exists.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessoryStatDiffInfo : MonoBehaviour {

    public UILabel labelLevel;
    public UILabel labelStatInfo1;
    public UILabel labelStatInfo2;
    public UILabel labelStatInfo3;
    

    public void UpdateCharacterAccessory(uint accID, uint accLevel)
    {
        // The level label is set before the lookup, so it still shows the requested level when the
        // row is missing.
        labelLevel.text = Localization.Format("Code_Level_No_Dot", accLevel);
        var acc = MasterTable.Instance.GetMasterAccessory(accID, accLevel);
        // A missing master entry is logged and its stat lines are hidden.
        if (acc == null)
        {
            MafiaDebug.Debug.LogErrorFormat("CharacterAccessoryStatDiffInfo - Invalid Acc {0}:ID, {1}:Level", accID, accLevel);
            labelStatInfo1.gameObject.SetActive(false);
            labelStatInfo2.gameObject.SetActive(false);
            labelStatInfo3.gameObject.SetActive(false);
            return;
        }

        _UpdateStat(acc, CharacterAccessorySkillNumber.Skill1, labelStatInfo1);
        _UpdateStat(acc, CharacterAccessorySkillNumber.Skill2, labelStatInfo2);
        _UpdateStat(acc, CharacterAccessorySkillNumber.Skill3, labelStatInfo3);
    }

    /// <summary>
    /// Visibility is set on every call, so a reused view does not keep a line from an earlier
    /// accessory.
    /// </summary>
    void _UpdateStat(MasterData.MasterAcc masterAcc, CharacterAccessorySkillNumber skillNumber, UILabel statLabel)
    {

        if (masterAcc.IsEmptyStat(skillNumber))
        {
            statLabel.gameObject.SetActive(false);
        }
        else
        {
            statLabel.gameObject.SetActive(true);
            statLabel.text = masterAcc.GetEffectDesc(skillNumber);
        }
    }
}
