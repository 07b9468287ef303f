/// <summary>
/// An asset to load before a scene starts, and the group AssetPool keeps it under.
/// </summary>
public class PrepareAsset
{
	public LoadedAssetKey key;
	public LoadedAssetType assetType;

	public PrepareAsset(LoadedAssetKey key, LoadedAssetType assetType)
	{
		this.key = key;
		this.assetType = assetType;
	}
}
