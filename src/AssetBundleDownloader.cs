using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the list of asset bundles on the CDN ("versioninfo.json": name, version and size of each)
/// and downloads the ones the device lacks or holds in another version. The device keeps the list
/// of what it holds beside the bundles.
/// </summary>
public class AssetBundleDownloader
{
	public const string VersionInfoFileName = "versioninfo.json";

	public class BundleVersion
	{
		public string name;
		public int version;
		public long size;
	}

	public string baseURL = string.Empty;

	/// <summary>
	/// Bundles LoadVersionInfoData found to be missing or old.
	/// </summary>
	public List<BundleVersion> downloadList = new List<BundleVersion>();

	/// <summary>
	/// Why the last step failed; null when it succeeded.
	/// </summary>
	public string error;

	public string currentBundleName = string.Empty;
	public long currentBundleSize;
	public long accumulatedSize;

	WWW _www;

	public float CurrentProgress
	{
		get { return _www != null ? _www.progress : 0f; }
	}

	static string LocalRoot
	{
		get { return Path.Combine(Application.persistentDataPath, "AssetBundle"); }
	}

	public static string GetLocalPath(string assetBundleName)
	{
		return Path.Combine(LocalRoot, assetBundleName);
	}

	/// <summary>
	/// With no base address there is nothing to check and nothing to download.
	/// </summary>
	public IEnumerator LoadVersionInfoData()
	{
		downloadList.Clear();
		error = null;
		if (string.IsNullOrEmpty(baseURL))
		{
			yield break;
		}

		MafiaDebug.Debug.Log("[CDN]", string.Format("LoadVersionInfoData {0}{1}", baseURL, VersionInfoFileName));
		_www = new WWW(baseURL + VersionInfoFileName);
		yield return _www;

		string text = _www.text;
		error = _www.error;
		_www.Dispose();
		_www = null;
		if (error != null)
		{
			yield break;
		}

		BundleVersion[] serverVersions = null;
		try
		{
			serverVersions = LitJson.JsonMapper.ToObject<BundleVersion[]>(text);
		}
		catch (Exception e)
		{
			error = e.Message;
		}
		if (serverVersions == null)
		{
			if (error == null)
			{
				error = "empty version info";
			}
			yield break;
		}

		Dictionary<string, int> localVersions = _LoadLocalVersions();
		for (int i = 0; i < serverVersions.Length; ++i)
		{
			BundleVersion bundle = serverVersions[i];
			if (bundle == null || string.IsNullOrEmpty(bundle.name))
			{
				continue;
			}

			int localVersion;
			if (!localVersions.TryGetValue(bundle.name, out localVersion) || localVersion != bundle.version || !File.Exists(GetLocalPath(bundle.name)))
			{
				downloadList.Add(bundle);
			}
		}
		MafiaDebug.Debug.Log("[CDN]", string.Format("LoadVersionInfoData {0} of {1} bundles to download", downloadList.Count, serverVersions.Length));
	}

	/// <summary>
	/// Downloads downloadList in order; each saved bundle is written into the device's list at
	/// once, so a broken download starts again from the bundle it stopped at.
	/// </summary>
	public IEnumerator DownloadAssetBundles()
	{
		error = null;
		accumulatedSize = 0;
		Dictionary<string, int> localVersions = _LoadLocalVersions();

		for (int i = 0; i < downloadList.Count; ++i)
		{
			BundleVersion bundle = downloadList[i];
			currentBundleName = bundle.name;
			currentBundleSize = bundle.size;

			_www = new WWW(baseURL + bundle.name);
			yield return _www;

			error = _www.error;
			byte[] bytes = _www.bytes;
			_www.Dispose();
			_www = null;
			if (error != null)
			{
				MafiaDebug.Debug.LogError(string.Format("Download AssetBundle {0} failed : {1}", bundle.name, error));
				yield break;
			}

			Directory.CreateDirectory(LocalRoot);
			File.WriteAllBytes(GetLocalPath(bundle.name), bytes);
			localVersions[bundle.name] = bundle.version;
			_SaveLocalVersions(localVersions);

			accumulatedSize += bundle.size;
			yield return null;
		}
		downloadList.Clear();
	}

	Dictionary<string, int> _LoadLocalVersions()
	{
		Dictionary<string, int> versions = new Dictionary<string, int>();
		string path = GetLocalPath(VersionInfoFileName);
		if (!File.Exists(path))
		{
			return versions;
		}

		try
		{
			BundleVersion[] saved = LitJson.JsonMapper.ToObject<BundleVersion[]>(File.ReadAllText(path));
			if (saved != null)
			{
				for (int i = 0; i < saved.Length; ++i)
				{
					if (saved[i] != null && !string.IsNullOrEmpty(saved[i].name))
					{
						versions[saved[i].name] = saved[i].version;
					}
				}
			}
		}
		catch (Exception e)
		{
			MafiaDebug.Debug.LogError(string.Format("Local version info unreadable : {0}", e.Message));
		}
		return versions;
	}

	void _SaveLocalVersions(Dictionary<string, int> versions)
	{
		List<BundleVersion> saved = new List<BundleVersion>();
		foreach (KeyValuePair<string, int> pair in versions)
		{
			saved.Add(new BundleVersion { name = pair.Key, version = pair.Value });
		}
		Directory.CreateDirectory(LocalRoot);
		File.WriteAllText(GetLocalPath(VersionInfoFileName), LitJson.JsonMapper.ToJson(saved.ToArray()));
	}
}
