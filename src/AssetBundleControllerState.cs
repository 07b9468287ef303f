/// <summary>
/// Step of AssetBundleController's update check; the title shows "Label_AssetBundleState_{name}".
/// </summary>
public enum AssetBundleControllerState
{
	None = 0,

	LoadMasterData,
	DecompressMasterData,
	DownloadPackage,
	SendPackageInfo,
	DONE,
}
