/*
 * On enable, hides the indicator during a forced tutorial. Otherwise it shows the indicator only
 * when the master table reports at least one open hot time of the configured type. A click opens
 * that type's popup.
 */
using UnityEngine;
using Singleton;

public class HotTimeEventChecker : MonoBehaviour 
{
	public string hotTimeEventType;
	public GameObject objectIndicator;
	
	private void OnEnable()
	{
		if ( Singleton<TutorialManager>.Instance.IsForceTutorial )
		{
			objectIndicator.SetActive( false );
			return;
		}

		var hotTimeDatas = MasterTable.Instance.GetOpendHotTime( hotTimeEventType );

		if( hotTimeDatas == null || hotTimeDatas.Length == 0 )
		{
			objectIndicator.SetActive( false );
		}
		else
		{
			objectIndicator.SetActive( true );
		}			
	}

	public void OnClick()
	{
		HotTimePopup.Open( hotTimeEventType );
	}
}
