/*
 * Loads the game's master data tables and downloads them again when the saved copy is out of date.
 * UpdateMasterCDNData reads the saved MasterLocalData record. If the record's version matches the
 * global master data version and the server is not the internal development server, the record is
 * loaded. Otherwise the archive is downloaded from the cdn address, falling back to the was
 * address, and the bytes are wrapped in a new record. Loading first unpacks the record if needed:
 * the archive is extracted to a temp folder, each file is parsed into a table, and the record is
 * saved. Each table is then passed to MasterTable.LoadMasterFile. Progress goes through
 * CEO.masterDataDownloadProgress, and failures invoke CallBackError.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MAFIA;

namespace MasterObject
{
	/// <summary>
	/// Saved record of the compressed archive and the tables parsed from it; parsedData counts as
	/// usable only while isDecompressed is true.
	/// </summary>
	[System.Serializable]
	public class MasterLocalData
	{
		/// <summary>
		/// Compared against the global master data version; it is reset to 0 when unpacking fails.
		/// </summary>
		public uint version = 0;
		public bool isDecompressed = false;
		/// <summary>
		/// The archive bytes exactly as downloaded, kept so the record can be unpacked again.
		/// </summary>
		public byte[] data;
		/// <summary>
		///File Name(TableName.csv 로 되어있을때) File Name 을 인덱스 Array를 분석한결과를 가지고 있는 변수 
		/// </summary>
		public Dictionary<string, System.Array> parsedData = new Dictionary<string, System.Array>();

		/// <summary>
		/// Leaves isDecompressed false if extraction fails or any step in the loop throws, and
		/// callers check that flag.
		/// </summary>
		public IEnumerator DecompressData()
		{
			Singleton.Singleton<CEO>.Instance.mainTitleState = MAFIA.MailTiltleState.DecompressMasterData;
			MafiaDebug.Debug.Log("[MasterData]", "MasterLocalData DecompressData Start");
			string outputPath = string.Format("{0}/TempData",Application.temporaryCachePath);
		
			// One-element arrays that the decompress call writes its progress counters into.
			int[] progress = new int[1];
			int[] progress2 = new int[1];

			// The path is empty because the archive is read from the in-memory data bytes.
			int result = lzip.decompress_File(string.Empty, outputPath, progress, data, progress2);
			yield return null;
			if (result < 1)
			{
				MafiaDebug.Debug.Log("[MasterData]", string.Format("MasterLocalData Decompress Failed {0}", result));
				yield break;
			}
	
			// Reset so the bar restarts for the per-file phase.
			Singleton.Singleton<CEO>.Instance.masterDataDownloadProgress = 0;

			//../ApplicationData/TempData/{FileFolder}
			System.IO.DirectoryInfo outputFileNames = new System.IO.DirectoryInfo(outputPath);
			System.IO.FileInfo[] files = outputFileNames.GetFiles();
			for (int i = 0; i < files.Length; i++)
			{
				//야구팀 리스트.csv
				var fileName = files[i].Name;
				//master_tblbaseballteamlist
				var tableName = Singleton.Singleton<MasterDataManager>.Instance.GetMasterTableName(fileName);

				MafiaDebug.Debug.Log("[MasterData]", string.Format("MasterLocalData Decompressing {0}", tableName));

				//마스터 데이터 Parse
				var tableData = MasterTable.Instance.GetParsedMasterData(tableName, files[i]);
				yield return null;

				//마스터 데이터 Cache
				parsedData.Add(tableName, tableData);
				yield return null;

				//../ApplicationData/TempData/{FileFolder} 안의 파일을 Process Free
				files[i].Delete();
				yield return null;

				// With 4 files, finishing the second (i = 1) gives 2 / 4 = 0.5.
				Singleton.Singleton<CEO>.Instance.masterDataDownloadProgress = (((float)i + 1f) / (float)files.Length);
			}
			// Only reached after every file has been parsed and cached.
			this.isDecompressed = true;

			MafiaDebug.Debug.Log("[MasterData]", "MasterLocalData DecompressData End");
		}
	}

	[System.Serializable]
	public class MasterObjectVersionData
	{
		public string master_filename;
		public int master_mtime = 0;

		/// <summary>
		/// csv File 명을 table 명으로 변경
		/// </summary>
		public string GetMasterTableName()
		{
			var splitFileName = master_filename.Split('.');
			if (splitFileName == null || splitFileName.Length < 1)
				return "";
			// "TeamList.csv" gives "master_teamlist", and "a.b.csv" gives "master_a", because only
			// the text before the first dot is used.
			return string.Format("{0}{1}", MasterDataManager.MasterObjectPrefix, splitFileName[0].ToLower());
		}
	}

	public class MasterDownloadData
	{
		public string master_address;
		public string master_file_name;

		public MasterDownloadData(string address, string fileName)
		{
			master_address = address;
			master_file_name = fileName;
		}
	}

	/// <summary>
	/// Two download sources: cdn is tried first and was only if that fails.
	/// </summary>
	public class MasterDataAddress
	{
		public string cdn;
		public string was;
	}

	public class MasterDataManager : Singleton.Singleton<MasterDataManager>
	{
		public const string MasterObjectPrefix = "master_";
		/// <summary>
		/// Invoked when both downloads fail or when unpacking leaves the record not decompressed.
		/// </summary>
		public System.Action CallBackError;
		public System.Action CallBackLoadMasterDataEnd;

		/// <summary>
		/// Set only while a download is running; Update reads its progress each frame.
		/// </summary>
		WWW _www;
		public MasterDataManager()
		{
			
		}

		public string GetMasterTableName(string fileName)
		{
			var splitFileName = fileName.Split('.');
			if (splitFileName == null || splitFileName.Length < 1)
				return "";
			return string.Format("{0}{1}", MasterObjectPrefix, splitFileName[0].ToLower());
		}

		const string masterDataVersionFIle = "version";
		string _GetMasterDataPath(string fileName)
		{
			// The directory is created on demand, so callers never need to check that it exists.
			var root = string.Format("{0}/MasterData", GameDataManager.GetRootDirectory(true));
			GameDataManager.CheckAndCreateDirectory(root);

			return string.Format("{0}/{1}", root, fileName);
		}

		MasterLocalData _LoadLocalMasterDataVersion()
		{
			// Any exception here, including a bad cast, is caught by UpdateMasterCDNData and
			// treated as having no local data.
			return (MasterLocalData)GameDataManager.LoadData(_GetMasterDataPath(masterDataVersionFIle), null);
		}

		public void UpdateMasterCDNData(MasterDataAddress masterAddress)
		{
			MasterLocalData loadedData = null;
			try
			{
				loadedData = _LoadLocalMasterDataVersion();
			}
			catch
			{
				loadedData = null;
			}
			
			//If Local version is matched
			if (loadedData != null && loadedData.version == Singleton.Singleton<GlobalValue>.Instance.master_data_version && !Singleton.Singleton<BuildManager>.Instance.IsInternalDevelopServer())
			{
				MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager UpdateMasterCDNData Load Local Data");
				StartCoroutine(_LoadMasterData(loadedData));
			}
			//else download new data
			else
			{
				if (loadedData == null)
					MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager Local Data is Null");
				else
					MafiaDebug.Debug.Log("[MasterData]", string.Format("MasterDataManager Found New Version {0}", Singleton.Singleton<GlobalValue>.Instance.master_data_version));

				MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager Download CDN Data Start" );
				StartCoroutine(_DownloadMasterData(masterAddress));
			}
		}

		/// <summary>
		/// Saves the record twice, first marked as not decompressed and then with the result. An
		/// interrupted unpack therefore leaves a saved record that is unpacked again from its bytes
		/// next time.
		/// </summary>
		IEnumerator _DecompressAndSaveMasterData(MasterLocalData saveData)
		{
			MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager _DecompressAndSaveMasterData Start");
			// Cleared because DecompressData uses Add, which would throw on keys left from an
			// earlier attempt.
			saveData.parsedData.Clear();
			saveData.isDecompressed = false;
			GameDataManager.SaveData(_GetMasterDataPath(masterDataVersionFIle), saveData);
			yield return null;

			yield return StartCoroutine(saveData.DecompressData());
			// A failed unpack is saved without its version, so the next start downloads again.
			if (!saveData.isDecompressed)
				saveData.version = 0;
			GameDataManager.SaveData(_GetMasterDataPath(masterDataVersionFIle), saveData);
			MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager _DecompressAndSaveMasterData End");
		}
		
		IEnumerator _LoadMasterData(MasterLocalData masterData)
		{
			MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager _LoadMasterData Start");

			if(!masterData.isDecompressed)
			{
				yield return StartCoroutine(_DecompressAndSaveMasterData(masterData));
				// Checked again because the unpack may have failed and reset the version.
				if(!masterData.isDecompressed)
				{
					if (CallBackError != null)
						CallBackError();

					yield break;
				}
			}

			Singleton.Singleton<CEO>.Instance.mainTitleState = MAFIA.MailTiltleState.LoadMasterData;
			int index = 0;
			foreach(var data in masterData.parsedData)
			{
				MasterTable.Instance.LoadMasterFile(data.Key, data.Value);
				// With 10 tables, loading the first sets progress to 1 / 10 = 0.1.
				Singleton.Singleton<CEO>.Instance.masterDataDownloadProgress = ((float)index + 1f) / (float)masterData.parsedData.Count;

				index++;
				// One table is loaded per frame so the title screen keeps updating.
				yield return null;
			}

			//마스터 데이터 로드 종료
			MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager LoadMasterDataEnd");

			if (CallBackLoadMasterDataEnd != null)
				CallBackLoadMasterDataEnd();

			yield return null;
			masterData = null;
		}

		IEnumerator _DownloadMasterData(MasterDataAddress masterAddress)
		{
			// The cdn address is tried first; the was request below runs only if it returns an
			// error.
			_www = new WWW(new Uri(masterAddress.cdn).ToString());

			MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager Download From CDN" );
			Singleton.Singleton<CEO>.Instance.mainTitleState = MAFIA.MailTiltleState.DownloadMasterCDNData;
			yield return _www;

			if(_www.error != null)
			{
				MafiaDebug.Debug.Log("[MasterData]", string.Format("MasterDataManager Download From CDN Faile :\n{0}", _www.error) );
				_www.Dispose();
				_www = null;

				_www = new WWW(new Uri(masterAddress.was).ToString());
				MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager Download From WAS" );
				// A separate title state marks that the fallback source is in use.
				Singleton.Singleton<CEO>.Instance.mainTitleState = MAFIA.MailTiltleState.DownloadMasterData;

				yield return _www;

				if(_www.error != null)
				{
					if (CallBackError != null)
						CallBackError();

					yield break;
				}
				
			}
			yield return null;
			
			//if master data have downloaded, Save to Device
			MasterLocalData newMasterData = new MasterLocalData();
			// Stamped with the current global version so that, once saved, the next start matches
			// and loads locally.
			newMasterData.version = Singleton.Singleton<GlobalValue>.Instance.master_data_version;
			newMasterData.data = _www.bytes;
			newMasterData.isDecompressed = false;

			// Released after the bytes are copied; setting it to null also stops Update from
			// overwriting progress.
			_www.Dispose();
			_www = null;
			yield return null;

			// _LoadMasterData unpacks the new record, saves it, and then loads the tables.
			yield return StartCoroutine(_LoadMasterData(newMasterData));
		}

		/// <summary>
		/// Mirrors the running request's progress into the shared progress value every frame.
		/// </summary>
		void Update()
		{
			if(_www != null)
				Singleton.Singleton<CEO>.Instance.masterDataDownloadProgress = _www.progress;
		}
	}
}
