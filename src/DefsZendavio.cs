using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DefsZendavio
{
	public static string Name = "zendavio";

	public static char[] 	zendavioKim 		= "KEY_PLACEHOLDER_0000000000000000".ToCharArray();
	public static char[] 	zendavioI 		= "IV_PLACEHOLDER_00000000000000000".ToCharArray();

	/// <summary>
	/// The stored key chars are XOR-decoded with Name on each read, so Name must stay the same as
	/// when they were encoded.
	/// </summary>
	public static string K
	{
		get
		{
			return ObscuredString.EncryptDecrypt(new string(DefsZendavio.zendavioKim), DefsZendavio.Name);
		}
	}
	
	public static string I
	{
		get
		{
			return ObscuredString.EncryptDecrypt(new string(DefsZendavio.zendavioI), DefsZendavio.Name);
		}
	}

}
