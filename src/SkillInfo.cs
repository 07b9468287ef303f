/*
 * UI widget that shows one skill's icon and localized name, looked up in the master table by ID.
 * It can apply a lock look and opens a tooltip for the skill it last showed.
 */
using UnityEngine;

public class SkillInfo : MonoBehaviour
{
    public UITexture textureIcon = null;
    public UILabel labelName = null;

    public Color lockColor;
    public Color UnlockColor;

    private uint _currentSkillID = 0;

    public void SetLock(bool isLock)
    {
        // The material's _EffectAmount property is set to 1 when locked and 0 when unlocked, and
        // the label switches between the two colours.
        this.textureIcon.material.SetFloat("_EffectAmount", isLock ? 1 : 0);
        this.labelName.color = isLock ? lockColor : UnlockColor;
    }

    public void UpdateSkill(uint skillID)
    {
        // The ID is stored before the lookup, so the tooltip reports it even when the lookup
        // fails.
        this._currentSkillID = skillID;

        var skillInfo = MasterTable.Instance.GetMasterSkill(this._currentSkillID);

        // For an unknown ID, only the label changes to the fallback text and the icon keeps its
        // previous texture.
        if (skillInfo == null)
        {
            this.labelName.text = string.Format("Invalid Skill {0}", this._currentSkillID);
            return;
        }

        if (this.textureIcon != null)
        {
            this.textureIcon.mainTexture = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<Texture>(
                skillInfo.Icon_AssetBundleName
                , skillInfo.Icon
                , LoadedAssetType.Main);
        }

        if (this.labelName != null)
        {
            this.labelName.text = Localization.Get(skillInfo.LocalName);
        }
    }

    /// <summary>
    /// Reads the ID stored by UpdateSkill, which is 0 before any call.
    /// </summary>
    public void ShowSkillToolTip()
    {
        var skillInfo = MasterTable.Instance.GetMasterSkill(this._currentSkillID);

        if (skillInfo == null)
        {
            PopupManager.Open<TooltipPopup>(new TooltipPopupData(string.Format("Invalid Skill {0}", this._currentSkillID), gameObject, NGUIText.Alignment.Center));
            return;
        }

        // The localized name and the description fill the format key.
        PopupManager.Open<TooltipPopup>(new TooltipPopupData(Localization.Format("Label_ToolTip_Title_Desc_Skill", Localization.Get(skillInfo.LocalName), skillInfo.SkillDesc), gameObject, NGUIText.Alignment.Center));
    }

    public void CloseSKillToolTip()
    {
        PopupManager.Close<TooltipPopup>();
    }
}
