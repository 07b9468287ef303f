/*
 * Shows a stage's attack and defense and rates it against the local player's strength. The stage
 * stats are divided by the player's total attack and defense, the two ratios are averaged, and the
 * master table maps that ratio to a grade sprite and a localized label. The second public overload
 * differs only in that it computes total attack with guns supplied by the caller.
 */
using UnityEngine;
using MafiaDebug;
using MasterData;
using Singleton;

public class DifficultyInfo : MonoBehaviour
{
	public UILabel		labelDifficulty;
	public UILabel		labelAtk;
	public UILabel		labelDef;
	public SpriteGradeColorArray spriteGrade;

	private void _UpdateDifficulty(uint atk, uint def, float difficulty)
	{
		labelAtk.text = atk.ToString("N0");
		labelDef.text = def.ToString("N0");
		
		var difficultData = MasterTable.Instance.GetMasterAttDefScoreDifficulty(difficulty);
		if( difficultData == null )
		{
			// The grade and the label are both updated only when a grade sprite is assigned, in
			// this fallback and in the normal path.
			if( spriteGrade != null )
			{
				spriteGrade.SetGrade(0);
				labelDifficulty.text = "Invalid";
			}
            return;
		}
        if (spriteGrade != null)
        {
            // The master Difficulty value is one-based and the grade sprite index is zero-based,
            // so Difficulty 3 selects sprite 2.
            spriteGrade.SetGrade(difficultData.Difficulty - 1);
            labelDifficulty.text = Localization.Get(difficultData.Label);
        }
	}

	public void UpdateDifficulty(uint atk, uint def)
	{
		var totalAtk = Singleton<LocalUserData>.Instance.GetTotalATK();
		var totalDef = Singleton<LocalUserData>.Instance.GetTotalDEF();
		// att / totalAtt * 0.5 + def / totalDef * 0.5
		var difficulty = ((float)atk / totalAtk + (float)def / totalDef) / 2.0f;
	
		// Example: atk 500 against a total of 1000 gives 0.5, and def 300 against a total of 1000
		// gives 0.3, so the difficulty passed on is 0.4.
		_UpdateDifficulty(atk, def, difficulty);
	}

	public void UpdateDifficulty(uint atk, uint def, MasterData.WAS_GunInfo mainGun, MasterData.WAS_GunInfo subGun, MasterData.WAS_GunInfo driverGun)
	{
		var totalAtk = Singleton<LocalUserData>.Instance.GetTotalATKWithCustomGuns(mainGun, subGun, driverGun);
		var totalDef = Singleton<LocalUserData>.Instance.GetTotalDEF();
		// att / totalAtt * 0.5 + def / totalDef * 0.5
		var difficulty = ((float)atk / totalAtk + (float)def / totalDef) / 2.0f;

		_UpdateDifficulty(atk, def, difficulty);
	}
}
