using System;

/// <summary>
/// Names one asset: the asset bundle it lives in and its name there. An empty bundle name means
/// the name is a path in the Resources folder.
/// </summary>
public struct LoadedAssetKey : IEquatable<LoadedAssetKey>
{
	public string assetBundleName;
	public string assetName;

	public LoadedAssetKey(string assetBundleName, string assetName)
	{
		this.assetBundleName = assetBundleName ?? string.Empty;
		this.assetName = assetName ?? string.Empty;
	}

	public bool Equals(LoadedAssetKey other)
	{
		return assetBundleName == other.assetBundleName && assetName == other.assetName;
	}

	public override bool Equals(object obj)
	{
		return obj is LoadedAssetKey && Equals((LoadedAssetKey)obj);
	}

	public override int GetHashCode()
	{
		return (assetBundleName ?? string.Empty).GetHashCode() * 31 + (assetName ?? string.Empty).GetHashCode();
	}
}
