/*
 * Shows a quest's point reward as a localized label, "x" and a thousands-grouped number.
 */
using UnityEngine;

public class QuestPointInfoForCell : MonoBehaviour
{
	public UILabel labelQuestPoint;
	
	public void SetQuestPoint( uint questPoint )
	{
		labelQuestPoint.text = string.Format("{0} x {1:N0}",Localization.Get("Label_Quest_Point"), questPoint);
	}
}
