/*
 * Colours a UILabel by item grade, using one of four colours set in the Inspector.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelGrade : MonoBehaviour
{
	public Color colorCommon;
	public Color colorRare;
	public Color colorEpic;
	public Color colorLegendary;

	private UILabel _label = null;
	/// <summary>
	/// The UILabel is looked up once and then cached.
	/// </summary>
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

	public void SetLabel(string text, uint grade = 1)
	{
		Label.text = text;
		SetGrade( grade );
	}

	/// <summary>
	/// GradeColor를 읽은 후 Label에 셋팅한다.
	/// </summary>
	/// <param name="grade"><see cref="DefsShop.GRADE"/></param>
	public void SetGrade(uint grade)
	{
		// Grades 1 to 4 map to common, rare, epic and legendary. Anything else, including 0, falls
		// back to the common colour.
		switch (grade)
		{
			case 1:
				Label.color = colorCommon;
				break;
			case 2:
				Label.color = colorRare;
				break;
			case 3:
				Label.color = colorEpic;
				break;
			case 4:
				Label.color = colorLegendary;
				break;
			default:
				Label.color = colorCommon;
				break;
		}
	}
}
