/*
 * Sets up the family screen's tabs and its guide character. Init replaces any previous character
 * render object with a new one drawn into the UI texture, then opens the chat tab. SelectTab
 * redirects that choice to search when the user has no family. ShowTabGuide and HideTabGuide
 * toggle the guide and the character, and they need Init to have run first.
 */
using UnityEngine;

public class FamilyTabController : MonoBehaviour {
	public FamilyTabButtonGrid tabGrid;

	public CharacterRenderObject prefabRenderObject;
	public UITexture textureRenderTarget;

	public GameObject familyGuide;
	public GameObject guideDialogue;
	public UILabel guideLabel;

	private CharacterRenderObject _loadedRenderObject;
	private Vector3 _guideCharacterPosition = Vector3.zero;

	public void Init() {
		// The previous object is restored and destroyed before a new one is created, so repeated
		// Init calls leave a single instance.
		if(_loadedRenderObject != null) {
			_loadedRenderObject.Restore();
			GameObject.Destroy(_loadedRenderObject.gameObject);
		}
		_loadedRenderObject = PluginUtil.Instantiate(prefabRenderObject, this.transform);
		_loadedRenderObject.SetTargetTexture(textureRenderTarget);
		_guideCharacterPosition = _loadedRenderObject.characterObject.transform.localPosition;

		SelectTab(MAFIA.Family.FamilyTab.Chat);
	}

	public void SelectTab(MAFIA.Family.FamilyTab selected) {
		if(selected == MAFIA.Family.FamilyTab.Chat) {
			if(LocalUserData.Instance.family == null)
				selected = MAFIA.Family.FamilyTab.Search;
		}

		tabGrid.OnSelectTab(selected);
	}

	public void UpdateTab() {
		tabGrid.UpdateFamilyTab();
	}

	public void ShowTabGuide(MAFIA.Family.FamilyTab type) {
		_loadedRenderObject.characterObject.SetActive(true);
		familyGuide.SetActive(true);
		// Only Rank and Search set the label; other tab types show the guide with whatever text it
		// last held.
		switch(type) {
			case MAFIA.Family.FamilyTab.Rank: {
				guideLabel.text = Localization.Get("Family_Desc3");
				break;
			}
			case MAFIA.Family.FamilyTab.Search: {
				if(LocalUserData.Instance.family != null) {
					guideLabel.text = Localization.Get("Family_Desc2");
				} else {
					guideLabel.text = Localization.Get("Family_Desc1");
				}
				break;
			}
		}
	}

	public void HideTabGuide() {
		familyGuide.SetActive(false);
		_loadedRenderObject.characterObject.SetActive(false);
	}
}
