/*
 * Shows one guaranteed-gun row of a box: a grade sprite, the grade name and a count, each styled
 * by the grade's position in the grade arrays.
 */
using UnityEngine;

public class BoxGuaranteeCell : GridCellBase
{
	public TextureGradeArray spriteGrade;
	public LabelGradeArray gradeName;
	public LabelGradeArray gradeCount;

	private BoxGuaranteeCellData _guaranteeData = null;

	//================================================================================
	// override
	//================================================================================
	override protected void UpdateCellData(object data)
	{
		_guaranteeData = data as BoxGuaranteeCellData;

		// Turns the grade into a zero-based array index: a grade whose value is 3 selects entry 2,
		// while the localization key still uses 3.
		uint gradeNumber = (uint)_guaranteeData.gunGrade - 1;

		spriteGrade.SetGrade(gradeNumber);
		gradeName.SetLabel(Localization.Format(string.Format("Label_Gun_Rarity_{0}", (uint)_guaranteeData.gunGrade)), gradeNumber);
		gradeCount.SetLabel(Localization.Format("Code_Multiply_Value", _guaranteeData.count), gradeNumber);
	}
}
