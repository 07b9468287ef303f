/*
 * Announces guns unlocked by league progress, taking a queue of gun records as opening data. A
 * title panel names the first gun and counts the rest. ShowGunUI switches to the detail panel,
 * where each OnNext dequeues one gun and shows it with its skill. Once the queue is empty, the
 * next OnNext closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Singleton;

public class ContentsLeagueUnlockPopup : PopupBase 
{
    public GameObject unlockTitleUI;
    public GameObject gunInfoUI;

    public UILabel labelGunName;
    public UITexture textureGunImage;
    public UISprite spriteCompanyIcon;
    public GunSpriteGrade gunSpriteGradeBackGround;

    public UITexture textureSkillIcon;
    public UILabel labelSkillName;
    public UILabel labelSkillDesc;
    public UILabel labelPassive;

    public UILabel labelContents;

    /// <summary>
    /// The title only peeks, so the queue stays whole until ShowGunUI starts dequeuing.
    /// </summary>
    Queue<MasterData.MasterGunInfo> guns;

    public override void OnOpenEnter(object _data, System.Action _callback)
    {
        base.OnOpenEnter(_data, _callback);

        // Cast directly, so opening data of another type throws.
        guns = (Queue<MasterData.MasterGunInfo>)_data;
        unlockTitleUI.SetActive(true);
        gunInfoUI.SetActive(false);
        ShowUnlockTitleUI();
    }

    void ShowUnlockTitleUI()
    {
        // With a null or empty queue the contents label keeps its prior text.
        if(guns == null || guns.Count == 0)
        {
            return;
        }
        var unlockName = "";
        // With three guns, the title names the first gun and gives 2 as the count of the others.
        if(guns.Count == 1)
            unlockName = Localization.Format("Label_LeagueContents_Unlock_Item", guns.Peek().GetLocalName());
        else
            unlockName = Localization.Format("Label_LeagueContents_Unlock_Items", guns.Peek().GetLocalName(), guns.Count - 1);
        
        labelContents.text = unlockName;
    }

    void ShowNextGun()
    {
        // The popup closes on the first OnNext after the last gun has been shown.
        if(guns.Count == 0)
        {
            Close();
            return;
        }
        SetUI(guns.Dequeue());
    }

    void SetUI(MasterData.MasterGunInfo data)
    {
        SetGunUI(data);
        SetSkillUI(data.SkillID_TSkill_ID);        
    }

    public void SetGunUI(MasterData.MasterGunInfo currentGunInfo)
    {
        // The company lookup may return null; the company icon is then left unchanged.
        var company = MasterTable.Instance.GetMasterGunCompany(currentGunInfo.Company_TGunCompany_ID);
        
        // Each widget is optional and skipped when unset.
        if( textureGunImage != null )
            textureGunImage.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(currentGunInfo.Icon_AssetBundleName, currentGunInfo.Icon, LoadedAssetType.Texture);
        
        if( labelGunName != null )
        {
            labelGunName.gameObject.SetActive( true );
            labelGunName.text = currentGunInfo.GetLocalName();
        }
        
        if( null != gunSpriteGradeBackGround )
        {
            gunSpriteGradeBackGround.SetGrade(currentGunInfo.Rarity_TGunRarity_ID);
        }

        if( company != null && null != spriteCompanyIcon)
            spriteCompanyIcon.spriteName = company.IconNameSmall_RSprite;
    }
    public void SetSkillUI(uint skillID)
    {
        var skillData = MasterTable.Instance.GetMasterSkill(skillID);
        // An unknown skill leaves the skill widgets showing the previous gun's skill.
        if(skillData == null)
            return;
        if(textureSkillIcon != null)
        {
            textureSkillIcon.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(skillData.Icon_AssetBundleName, skillData.Icon, LoadedAssetType.Texture);
        }
        if(labelSkillName != null)
        {
            labelSkillName.text = Localization.Get(skillData.LocalName);
        }
        if(labelSkillDesc != null)
        {
            labelSkillDesc.text = skillData.SkillDesc;
        }
        if(labelPassive != null)
        {
            labelPassive.text = skillData.PassiveDesc;
        }        
    }
    public void ShowGunUI()
    {
        unlockTitleUI.SetActive(false);
        gunInfoUI.SetActive(true);
        // Shows the first gun straight away.
        OnNext();
    }

    public void OnNext()
    {
        ShowNextGun();
    }
}
