/*
 * Carries what GunSelectPopup needs: the popup type, the objects it reads from popupObject[0], the
 * callback that receives the selections, and whether to close after confirming. GunSelectInfo
 * pairs a gun master id with how often it was picked.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunSelectPopupData
{
	public GUN_SELECT_POPUP_TYPE popupType;
	public System.Action<List<GunSelectInfo>> callBackConfirm;
	public bool autoClose;

	/// <summary>
	/// Leaves popupObject and the callback null, so it only suits types whose UpdateList case does
	/// not read popupObject.
	/// </summary>
	public GunSelectPopupData(GUN_SELECT_POPUP_TYPE type)
	{
		popupType = type;
		autoClose = true;
	}

	public GunSelectPopupData(GUN_SELECT_POPUP_TYPE type, object obj, System.Action<List<GunSelectInfo>> callBack, bool autoclose = true)
	{
		popupType = type;
		// A single object is wrapped in a one-element array, so popupObject[0] is always that
		// object.
		popupObject = new object[1];
		popupObject[0] = obj;
		callBackConfirm = callBack;
		autoClose = autoclose;
	}

	public GunSelectPopupData(GUN_SELECT_POPUP_TYPE type, object[] obj, System.Action<List<GunSelectInfo>> callBack)
	{
		popupType = type;
		popupObject = obj;
		callBackConfirm = callBack;
		autoClose = true;
	}

	public object[] popupObject;
}

public class GunSelectInfo
{
	public uint gun_master_id;
	public int count;

	public GunSelectInfo(uint gunID, int cnt)
	{
		gun_master_id = gunID;
		count = cnt;
	}
}
