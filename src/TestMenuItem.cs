/*
 * Holds menu path constants and a static selection code. IsCsvSave holds only when that code is 1,
 * so the default of 0 gives false.
 */
using UnityEngine;

public class TestMenuItem : MonoBehaviour {
	public const int SaveMasterCsvMenu = 1;
	public const int SaveMasterByteMenu = 2;
	public const string kSaveMasterCsvMenu = "Test/Save MasterData To Csv";
	public const string kSaveMasterByteMenu = "Test/Save MasterData To Byte";

	public static int SaveMasterMenuInEditor = 0;

	public static bool IsCsvSave
	{
		get
		{
			return SaveMasterMenuInEditor == SaveMasterCsvMenu;
		}
	}
}
