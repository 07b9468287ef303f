/*
 * Colours a UILabel by grade, using the grade directly as an index into an Inspector-filled colour
 * array.
 */
using MafiaDebug;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelGradeArray : MonoBehaviour
{
	public Color[] colors;

	private UILabel _label = null;
	public UILabel Label
	{
		get
		{
			if (null == _label)
			{
				_label = this.gameObject.GetComponent<UILabel>();
			}

			return _label;
		}
	}

	/// <summary>
	/// The default grade 0 selects the first colour, not a common tier.
	/// </summary>
	public void SetLabel(string text, uint grade = 0)
	{
		Label.text = text;
		SetGrade(grade);
	}

	/// <summary>
	/// GradeColor를 읽은 후 Label에 셋팅한다.
	/// </summary>
	/// <param name="grade"></param>
	public void SetGrade(uint grade)
	{
		// With four colours, grade 4 only logs an error, and the label keeps its current colour.
		if (grade >= colors.Length)
		{
			MafiaDebug.Debug.LogErrorFormat("LabelGradeArray - Error grade : {0}, array length : {1}", grade, colors.Length);
			return;
		}

		Label.color = colors[grade];
	}
}
