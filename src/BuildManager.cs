using System;
using Singleton;

/// <summary>
/// What kind of build this is and where the web API (WAS) is. serverURL starts from the
/// WAS_API_ADDRESS environment variable, or this machine when it is unset; the UDW check replaces
/// it with the address the UDW service hands out when useUDW is on, which it is when the UDW_ADDRESS
/// environment variable gives the UDW service's address (udwURL).
/// </summary>
public class BuildManager : Singleton<BuildManager>
{
	public enum BuildType
	{
		LIVE,
		QA,
		INTA_QA,
		SERVER_QA,
		DEV_TESTBUILD,
		QA_TESTBUILD,
		AMAZON,
		JP,
		b3,
	}

	public enum TestTargetType
	{
		None,
	}

	public const string WASAddressVariable = "WAS_API_ADDRESS";
	public const string LocalWASAddress = "http://127.0.0.1:8080/";
	public const string UDWAddressVariable = "UDW_ADDRESS";

	public BuildType MafiaBuildType = BuildType.LIVE;
	public string udwURL = Environment.GetEnvironmentVariable(UDWAddressVariable);
	public bool useUDW = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(UDWAddressVariable));
	public string serverURL = _DefaultServerURL();

	static string _DefaultServerURL()
	{
		string address = Environment.GetEnvironmentVariable(WASAddressVariable);
		return string.IsNullOrEmpty(address) ? LocalWASAddress : address;
	}

	public string GetWASAPIAddress()
	{
		return serverURL;
	}

	/// <summary>
	/// The in-house development and internal QA servers change master data without raising its
	/// version, so those builds always download it again.
	/// </summary>
	public bool IsInternalDevelopServer()
	{
		return MafiaBuildType == BuildType.DEV_TESTBUILD || MafiaBuildType == BuildType.INTA_QA;
	}
}
