/*
 * Keeps the selected tab button disabled and all other tabs enabled; enabling the object resets
 * the selection to the first tab.
 */
using UnityEngine;

public class MafiaTabUI : MonoBehaviour
{
	public UIButton[] tabList;

	//---------------------------------------------------

	void OnEnable()
	{
		SelectTab(0);
	}
	
	public void SelectTab(int index)
	{
		for(int i=0; i<tabList.Length; ++i)
		{
			// An index outside the array leaves every tab enabled.
			tabList[i].isEnabled = !(i==index);
		}
	}

	public void SelectButton(UIButton select)
	{
		for(int i=0; i<tabList.Length; ++i)
		{
			tabList[i].isEnabled = !(tabList[i] == select);
		}
	}
}
