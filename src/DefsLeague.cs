/*
 * League constants: name strings, a GodFather rank value, and LeagueGrade numbers 1 to 7 that
 * follow those names in the same order, with None as 0.
 */
using System;
using System.Collections.Generic;

public class DefsLeague
{
	public const uint		timeLeagueUpdateTerm = 30;
	public const string 	Bronze = "Bronze";
	public const string 	Silver = "Silver";
	public const string 	Gold = "Gold";
	public const string 	Platinum = "Platinum";
	public const string 	StreetBoss = "StreetBoss";
	public const string 	UnderBoss= "UnderBoss";
	public const string 	GodFather= "GodFather";
	public const uint		GofFatherMinRank = 99999999;
	public const uint		LeaguePromoteFameLengthLimit = 6;

	/// <summary>
	/// Values rise in list order, so an integer comparison ranks Bronze lowest and GodFather
	/// highest.
	/// </summary>
	public enum LeagueGrade
	{
		None = 0,

		Bronze 		= 1,
		Silver 		= 2,
		Gold 		= 3,
		Platinum 	= 4,
		StreetBoss 	= 5,
		UnderBoss 	= 6,
		GodFather 	= 7,

	}

	[Serializable]
	public class LeagueRewardSaveData
	{
		public Dictionary<ulong, uint> saveDic = new Dictionary<ulong, uint>();
	}

	public enum HallOfFameType
	{
		League= 0,
		Family= 1,
	}

}
