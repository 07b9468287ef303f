/*
 * Shows a thousands-separated talent count, hiding the whole object when the count is zero.
 */
using UnityEngine;

public class TalentCount : MonoBehaviour {

	public UILabel labelCount;
	public void UpdateTalentCount(uint count)
	{
		if (0 == count)
		{
			gameObject.SetActive(false);
		}
		else 
		{
			gameObject.SetActive(true);
			labelCount.text = count.ToString("N0");
		}

	}
}
