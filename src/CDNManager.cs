using System;
using UnityEngine;

/// <summary>
/// Holds the CDN addresses: the one of the web API's reply (cdnInfo) and the one of the UDW service
/// (udwInfo), which stands in until the web API has answered.
/// </summary>
public class CDNManager : Singleton.Singleton<CDNManager>
{
	[NonSerialized]
	public CDNInfo cdnInfo = new CDNInfo();

	[NonSerialized]
	public CDNInfo udwInfo = new CDNInfo();

	/// <summary>
	/// "{cdn address}AssetBundle/{platform}/", or empty while no address is known.
	/// </summary>
	public string GetAssetBudleDownloadURL()
	{
		string address = (cdnInfo != null) ? cdnInfo.cdn_address : null;
		if (string.IsNullOrEmpty(address) && udwInfo != null)
		{
			address = udwInfo.cdn_address;
		}

		if (string.IsNullOrEmpty(address))
		{
			return string.Empty;
		}

		if (!address.EndsWith("/"))
		{
			address += "/";
		}
		return string.Format("{0}AssetBundle/{1}/", address, _GetPlatformName());
	}

	string _GetPlatformName()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				return "iOS";
			case RuntimePlatform.Android:
				return "Android";
		}
		return Application.platform.ToString();
	}
}
