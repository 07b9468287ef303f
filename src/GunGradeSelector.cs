/*
 * Shows a grade by selecting the index equal to the grade's value minus one, e.g. grade value 1
 * selects index 0.
 */
using UnityEngine;

public class GunGradeSelector : MonoBehaviour
{
	public ObjectSelector gradeSelector;
	public void SetGrade(GunGrade gunGrade)
	{
		gradeSelector.Select((int)gunGrade - 1);
	}
}
