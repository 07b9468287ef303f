/*
 * Shows a popup for one gun. OnOpenEnter stores the GunForumPopupData it is passed, and OnOpenEnd
 * then uses its gunID and URL to fill a gun icon, the skill panel and a web view. The icon is
 * created once under pivotGunIcon and reused on later updates. The back button closes the popup
 * only while closeBtn is enabled.
 */
using System;
using UnityEngine;

public class GunForumPopup : PopupBase
{
	public UIButton closeBtn;
	public Transform pivotGunIcon;
	public GunIcon prefabGunIcon;
	public GunSkillUI skillUI;
	public UIWebviewWidget webView;

	private GunForumPopupData _curData;
	private GunIcon _currentGunIcon;

	#region PopupBase Methods

	public override void OnOpenEnter(object data, Action callback)
	{
		_curData = data as GunForumPopupData;

		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd ()
	{
		base.OnOpenEnd ();

		// Relies on OnOpenEnter having received a GunForumPopupData; any other data leaves
		// _curData null at this point.
		this.UpdateUI (this._curData.gunID, this._curData.URL);
	}

	#endregion


	public void UpdateUI(uint id, string url)
	{
		this.closeBtn.isEnabled = true;

		MasterData.MasterGunInfo gunInfo = MasterTable.Instance.GetMasterGunInfo (id);

		if (this._currentGunIcon == null) {
			this._currentGunIcon = PluginUtil.Instantiate<GunIcon> (this.prefabGunIcon, this.pivotGunIcon);
		}

		// An id with no master entry leaves the icon and skill panel unchanged, but the URL is
		// still loaded.
		if (gunInfo != null) {
			this._currentGunIcon.UpdateGunIcon (gunInfo);
			this.skillUI.UpdateGunSkill (gunInfo.SkillID_TSkill_ID);
		}

		// webView
		if(!string.IsNullOrEmpty(url)) {
			this.webView.LoadUrl (url, this._OnLoadedURL);
		}
	}

	private void _OnLoadedURL()
	{
		this.closeBtn.isEnabled = true;
	}

	#region EventListener methods

	public override void OnEventCustomBackBtn()
	{
		if (this.closeBtn.isEnabled) {
			base.Close ();
		}
	}

	#endregion
}

public class GunForumPopupData
{
	public uint gunID;
	public string URL;

	public GunForumPopupData(uint id, string url ) {
		this.gunID = id;
		this.URL = url;
	}
}
