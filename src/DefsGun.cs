/*
 * Gun constants plus two lookups, one from category to blueprint sprite name and one from text to
 * GunCategory. GunHandType's fields are static, not const, so they can change at run time.
 */
using System;
using UnityEngine;

public class GunHandType
{
	public static int RightHand = 0;
	public static int LeftHand = 1;
	public static int MAX_COUNT = 2;
}
public class DefsGun
{
	public const string GunPartsMaterialName1 = "Blueprint_01";
	public const string GunPartsMaterialName2 = "Blueprint_02";
	public const string GunPartsMaterialName3 = "Blueprint_03";
	public const string GunPartsMaterialName4 = "Blueprint_04";

	public static int AllGunPageCount = 6;
	public static int CompanyGunPageCount = 4;
	public static float bulletMagicNumber = 0.0027f;
	public static uint GunPartsCraftMax = 10;
	/// <summary>
	/// The list has four entries, so only indices 0 to 3 are valid.
	/// </summary>
	public static string[] GunPartsGradeSpriteList = new string[]{"Tear_0_Parts_Star", "Tear_1_Star_Big", "Tear_2_Star_Big", "Tear_3_Star_Big"};
	public static float clipBasedReloadReadyRate = 0.7f;
	public static float clipBasedReloadAddingBulletRate = 0.3f;
	public static uint TempCompanyAllGun = 99;

	public enum GunSkillTier
	{
		Tier1 = 0,
		Tier2,
		Tier3
	}

	public static string GetGunPartsMaterialSpriteName(GunCategory category)
	{
		switch(category)
		{
			// Only these four categories map to a sprite; any other value, Count included, yields
			// an empty string.
			case GunCategory.Pistol:	return GunPartsMaterialName1;
			case GunCategory.Machine:	return GunPartsMaterialName2;
			case GunCategory.Shotgun:	return GunPartsMaterialName3;
			case GunCategory.Rifle:		return GunPartsMaterialName4;
		}

		return string.Empty;
	}

	public static GunCategory GetGunCategory(string category)
	{
		try
		{
			// Enum.Parse is case-sensitive here and also accepts numeric text such as "1". Null,
			// empty or unknown names throw ArgumentException or its subclass
			// ArgumentNullException, which are caught below and return Count.
			return (GunCategory)Enum.Parse(typeof(GunCategory), category);
		}
		catch (ArgumentException)
		{
			return GunCategory.Count;
		}
	}
}
