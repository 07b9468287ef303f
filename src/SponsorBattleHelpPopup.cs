/*
 * Fills a help popup with the player's current sponsor company: image, icon, name, description and
 * tip from the sponsor master table. If the company ID is not in the table, an error is logged and
 * the widgets keep their previous content.
 */
using UnityEngine;
using MasterData;
using MafiaPacket;
using MafiaDebug;
using Singleton;

public class SponsorBattleHelpPopup : PopupBase
{
	public UITexture textureSponsorImage;

	public UISprite spriteSponsorIcon;
	public UILabel labelSponsorName;
	public UILabel labelSponsorDesc;

	public UILabel labelSponsorTip;

    public override void OnOpenEnter(object data, System.Action callback)
	{
        base.OnOpenEnter(data, callback);

		MasterSponsorCompany companyInfo = MasterTable.Instance.GetMasterSponsorCompany(Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);
		if(companyInfo == null)
		{
            MafiaDebug.Debug.LogErrorFormat("SponsorBattleHelpPopup - Can't Find Company {0}", Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id);
            return;
		}

        // The image is loaded from the "ui__texture" asset bundle by the name stored on the
        // company.
        textureSponsorImage.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>("ui__texture", companyInfo.SponsorInfoImage_RTexture, LoadedAssetType.Texture);

		spriteSponsorIcon.spriteName = companyInfo.SponsorInfoIcon_Rsprite;
		labelSponsorName.text = Localization.Get(companyInfo.SponsorInfo_Name);
		labelSponsorDesc.text = Localization.Get(companyInfo.SponsorInfo_Desc);

		labelSponsorTip.text = Localization.Get(companyInfo.SponsorInfo_Tip);
	}
	
}
