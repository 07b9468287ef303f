using System;
using System.Globalization;

/// <summary>
/// The device side of NativeManager: the device's locale and its emulator check.
/// </summary>
public class NativeController
{
	public class LocaleInfo
	{
		public string CountryCode;
		public string LanguageCode;
		public string TimeZoneID;
		public string TimeZoneOffSet;
	}

	public LocaleInfo NativeLocale;

	public NativeController()
	{
		TimeZoneInfo timeZone = TimeZoneInfo.Local;
		TimeSpan offset = timeZone.GetUtcOffset(DateTime.Now);

		NativeLocale = new LocaleInfo();
		NativeLocale.CountryCode = RegionInfo.CurrentRegion.TwoLetterISORegionName;
		NativeLocale.LanguageCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		NativeLocale.TimeZoneID = timeZone.Id;
		NativeLocale.TimeZoneOffSet = string.Format("{0}{1:hh\\:mm}", offset < TimeSpan.Zero ? "-" : "+", offset);
	}

	/// <summary>
	/// Answers "True" or "False" through the callback; this device is no emulator.
	/// </summary>
	public void RequestCheckEmulator(Action<string> callback)
	{
		if (callback != null)
		{
			callback(bool.FalseString);
		}
	}
}
