/*
 * Builds an in-memory index of which asset names each asset bundle holds by reading the bundle
 * ".manifest" text files in one directory. LoadBundle, or its coroutine twin LoadBundle_, picks
 * the files. _LoadBundleManifest feeds each line to _ReadBundleManifestLine, which passes asset
 * names to _AddAssetName to fill bundleFileNameHolder. The _assetline flag carries over across
 * lines and files until Clear resets it. isIn then answers lookups by bundle name and asset name,
 * both without extension.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
// assetbundle, manifest 확인용
public class mfBundleAssetFileChecker : MonoBehaviour
{
	// 로딩 관련	
	private bool _assetline = false; // Assets: 이하의 라인에 있는지 여부
	
	public Dictionary<string, mfBundleAssetFileValue> bundleFileNameHolder = new Dictionary<string, mfBundleAssetFileValue>(); // < filename.ext, FileHolderData >

	public void			Clear()
    {
		if(null!=bundleFileNameHolder)
			bundleFileNameHolder.Clear();
		_assetline = false;
	}

	// 로딩 체크용
	public bool			isIn( string bundleName, string assetName )
    {
		// Both keys must be in the stripped form _AddAssetName stores, e.g. "hero" and "Hero"
		// rather than "hero.manifest" or "Assets/Hero.prefab".
		if (bundleFileNameHolder.ContainsKey(bundleName) && bundleFileNameHolder[bundleName].data.ContainsKey(assetName))
			return true;
		return false;
	}

	// 파일로부터 읽기 ( 필요한 인터페이스만 쓰자. )
	public void LoadBundle( string filePath )
	{
		// Only the top level of the directory is scanned, and Contains matches ".manifest"
		// anywhere in the path, not just as the extension.
		string[] files = Directory.GetFiles( filePath);

		if( null != files )
		{
			for(int i = 0; i < files.Length; ++i )
			{
				if( files[i].Contains(".manifest") )
				{
					float timeB =Time.realtimeSinceStartup;
					_LoadBundleManifest( files[i] );
					Debug.Log( string.Format("Load bundleNameFile! : {0} {1}", filePath, files[i], Time.realtimeSinceStartup - timeB) );
				}
			}
		}
	}

	public IEnumerator LoadBundle_( string filePath ) // co 함수 버전
    {
		string[] files = Directory.GetFiles( filePath);
		if( null != files )
		{
			foreach ( var file in files )
			{
                // Yields one frame before each file, so a large directory is read over several
                // frames.
                yield return null;
				if( file.Contains(".manifest") )
				{
					float timeB =Time.realtimeSinceStartup;
					_LoadBundleManifest( file );
					Debug.Log( string.Format("Load bundleNameFile! : {0} {1}", filePath, file, Time.realtimeSinceStartup - timeB) );
				}
			}
		}
	}

	void	_LoadBundleManifest( string fileName )
	{
		string assetLine = string.Empty;
		
		StreamReader streamReader = new StreamReader(fileName);
		if( null == streamReader )
		{
			Debug.LogError( "Error : " +  fileName );		
			return;
		}
		
		string line = string.Empty;
        do
        {
            // The final ReadLine returns null and is still passed on; _ReadBundleManifestLine
            // ignores it.
            line = streamReader.ReadLine();
            _ReadBundleManifestLine(fileName, line);
        } while (line != null);

        streamReader.Close();
    }

	void	_ReadBundleManifestLine( string fileName, string line )
	{
		if(string.IsNullOrEmpty(line)) return;

		// Lines after "Assets:" and before "Dependencies:" are treated as asset paths.
		if( !_assetline && line.Contains("Assets:") )
		{
			_assetline = true;
		}
		else if ( _assetline && line.Contains("Dependencies:") )
		{
			_assetline = false;
		}
		else if( _assetline )
		{
			// Example: "- Assets/Prefabs/Hero.prefab" gives "Hero.prefab", then "Hero" after the
			// cut below; a line with no '/' is skipped.
			int index = line.LastIndexOf('/');
			if( index > 0 )
				index ++;
			if( index < 0 )
				return;
			
			string assetName = line.Substring(index) ;
			
			// Cuts at the first dot, so "Hero.v2.prefab" becomes "Hero"; a name without a dot is
			// skipped.
			int dotIndex = assetName.IndexOf('.');
			if( dotIndex < 0 )
				return;
			
			assetName = assetName.Substring( 0, dotIndex );					
			
			_AddAssetName( fileName, assetName );
		}
	}
	
	// first : bundle file name, second : asset name
	void	_AddAssetName( string bundleFileName, string assetName )
    {
		if (string.IsNullOrEmpty(bundleFileName) || string.IsNullOrEmpty(assetName)) return;

		// "dir/hero.manifest" becomes the key "hero".
		string bundleFileNameWithoutPath = Path.GetFileNameWithoutExtension ( bundleFileName );
		
		if (bundleFileNameHolder.ContainsKey(bundleFileNameWithoutPath))
        {
			mfBundleAssetFileValue holder = bundleFileNameHolder[bundleFileNameWithoutPath];
			// A repeated asset name in the same bundle is kept once and only logged.
			if (!holder.data.ContainsKey(assetName))
				holder.data.Add(assetName, true);
			else
				Debug.LogWarning(string.Format("Assetbundle 확인 중에 중복된 파일을 발견했습니다. {0} : {1}", bundleFileName, assetName));
		}
		else
		{
			mfBundleAssetFileValue holder = new mfBundleAssetFileValue();
			holder.data.Add(assetName, true);
			bundleFileNameHolder.Add(bundleFileNameWithoutPath, holder);
		}
	}
}
