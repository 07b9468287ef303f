/*
 * Places skill buttons into fixed slots on the battle HUD. RegisterSkillButton builds a hidden
 * button from the skill table and records it as loaded. Show parents it under the first free slot
 * of the requested type and applies the current lock, and Hide moves it back under the manager and
 * frees the slot. The slot list, the visible list and the lock flag are the shared state these
 * methods keep in step, and ShowUI toggles both the visible buttons and the slot objects.
 */
using UnityEngine;
using MAFIA;
using Singleton;
using Debug = MafiaDebug.Debug;

/// <summary>
/// One slot: its position type, the button now placed in it (null when free) and the transform the
/// button is parented to.
/// </summary>
[System.Serializable]
public class SkillButtonPositionSet
{
    public SkillButtonManager.Button_Position type;
    public BaseSkillButton button;
    public Transform position;
}

public class SkillButtonManager : MonoBehaviour
{
    public enum Button_Position
    {
        None = 0x0,
        Position_Gun = 0x1,
        Position_Character = 0x2,
        Position_Throw = 0x3
    }
    public System.Collections.Generic.List<SkillButtonPositionSet> buttonPositions = new System.Collections.Generic.List<SkillButtonPositionSet>();
    public GameObject coolEndEffect;
    /// <summary>
    /// Last lock value, reapplied to each button that Show places, so a button shown during a lock
    /// is locked too.
    /// </summary>
    private bool isLock;
    private System.Collections.Generic.List<BaseSkillButton> _loadedSkillButtons = new System.Collections.Generic.List<BaseSkillButton>();
    private System.Collections.Generic.List<BaseSkillButton> _visibleSkillButtons = new System.Collections.Generic.List<BaseSkillButton>();

    // Event responder
    public void OnLoaded_Battle()
    {
        Singleton<GameManager>.Instance.inGameUI.CreateUIPool(this.coolEndEffect, new ObjectPoolData(3, true, 1));
    }

    //Show BattleUI
    public void ShowUI(bool show, bool Gun, bool Character, bool ThorwBtn)
    {
        // Visible buttons follow show, while each slot object follows the flag for its type; slots
        // of type None are left as they are.
        for (int i = 0, loopCount = _visibleSkillButtons.Count; i < loopCount; ++i)
        {
            _visibleSkillButtons[i].gameObject.SetActive(show);
        }

        for (int i = 0; i < buttonPositions.Count; i++)
        {
            if (this.buttonPositions[i].type == Button_Position.Position_Gun)
            {
                this.buttonPositions[i].position.gameObject.SetActive(Gun);
            }
            else if (this.buttonPositions[i].type == Button_Position.Position_Character)
            {
                this.buttonPositions[i].position.gameObject.SetActive(Character);
            }
            else if (this.buttonPositions[i].type == Button_Position.Position_Throw)
            {
                this.buttonPositions[i].position.gameObject.SetActive(ThorwBtn);
            }
            else
            { //nothing to do
            }
        }
    }

    /// <summary>
    /// Returns null when the skill is unknown, has no button prefab, or the button can't be
    /// created; a created button stays hidden until Show places it.
    /// </summary>
    public BaseSkillButton RegisterSkillButton(uint skillID)
    {
        MasterData.MasterSkill masterSkill = Singleton<CSVManager>.Instance.skillTable.GetInfo(skillID);

        if (null != masterSkill && !string.IsNullOrEmpty(masterSkill.SkillBtnPrefab))
        {
            BaseSkillButton skillButton = Singleton<ItemManager>.Instance.CreateSkillBtn(masterSkill.Skill_AssetBundleName, masterSkill.SkillBtnPrefab);

            if (null != skillButton)
            {
                skillButton.skillIcon.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(masterSkill.Icon_AssetBundleName, masterSkill.Icon, LoadedAssetType.Texture);
                _loadedSkillButtons.Add(skillButton);
                skillButton.gameObject.SetActive(false);

                return skillButton;
            }
            else
            {
                Debug.LogError("Can't find skill button");
            }
        }

        return null;
    }

    public void UnregisterSkillButton(BaseSkillButton button)
    {
        _loadedSkillButtons.Remove(button);
    }

    public void Hide(BaseSkillButton button)
    {
        // Finds the slot holding this button; a button held by no slot is left untouched.
        for (int i = 0, loopCount = buttonPositions.Count; i < loopCount; ++i)
        {
            if (buttonPositions[i].button == button)
            {
                button.transform.parent = this.transform;
                button.gameObject.SetActive(false);
                buttonPositions[i].button = null;
                _visibleSkillButtons.Remove(button);
                break;
            }
        }
    }

    public void Show(Button_Position type, BaseSkillButton button)
    {
        for (int i = 0, loopCount = buttonPositions.Count; i < loopCount; ++i)
        {
            // Only a slot of the same type with no button takes it; if none is free, the button is
            // not activated and nothing is recorded.
            if (buttonPositions[i].type == type && buttonPositions[i].button == null)
            {
                button.gameObject.SetActive(true);
                button.transform.parent = buttonPositions[i].position;
                PluginUtil.InitLocalTransform(button.transform);
                buttonPositions[i].button = button;

                SkillButtonLock(isLock);
                _visibleSkillButtons.Add(button);
                break;
            }
        }
    }

    public void SkillButtonLock(bool _lock)
    {
        this.isLock = _lock;

        for (int i = 0; i < buttonPositions.Count; i++)
        {
            if (null != buttonPositions[i].button)
                buttonPositions[i].button.LockButton(_lock);
        }
    }
}
