/*
 * Lists nine language names, each written in that language's own script. Also declares ContryData,
 * which pairs a device language code with a game language code.
 */
namespace MAFIA
{
	public static class LOCAL_LANGUAGE_TEXT
	{
		public static string[] TEXT = {
			"한국어",
			"ENGLISH",
			"简体中文",
			"繁體中文",
			"日本語",
			"ภาษาไทย",
			"Français",
			"Deutsch",
			"Tiếng Việt",
		};
	}

	public class ContryData
	{
		public LOCAL_DEVICE_LANGUAGE deviceLanguageCode;
		public LOCAL_MAFIA_LANGUAGE	 mafiaLanguageCode;
	
		public ContryData(LOCAL_DEVICE_LANGUAGE _deviceLanguageCode, LOCAL_MAFIA_LANGUAGE _mafiaLanguageCode)
		{
			deviceLanguageCode	= _deviceLanguageCode;
			mafiaLanguageCode	= _mafiaLanguageCode;
		}
	}

}
