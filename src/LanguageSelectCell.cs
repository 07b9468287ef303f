/*
 * Grid cell holding one language value. It shows the name at that enum's integer index in the text
 * table and passes the value to the popup when selected.
 */
using UnityEngine;
using MAFIA;

public class LanguageSelectCell : GridCellBase
{
	public LanguageSelectPopup languageSelectPopup;
	public UILabel labelLanguageName;

	private LOCAL_MAFIA_LANGUAGE _localLanguage;

	protected override void UpdateCellData(object data)
	{
		_localLanguage = (LOCAL_MAFIA_LANGUAGE)data;
		labelLanguageName.text = MAFIA.LOCAL_LANGUAGE_TEXT.TEXT[(int)_localLanguage];
	}

	public void SelectLanguage()
	{
		languageSelectPopup.SelectLanguage(_localLanguage);
	}
}
