/*
 * Holds match settings that can be edited in the inspector for testing, and copies them into a
 * MatchData record through SetData.
 */
using UnityEngine;

public class MatchTestData : MonoBehaviour
{
	public string Game_Mode;
        	public int Car_ID = 1;
        	public double CarHP  = 1800.0;
        	public double Armor = 2.0;
	public int Mobility = 5;
        	public int Throw_Count = 2;
        	public int Potion_Count = 2;
        	public double Grenade_Attack_Ratio = 1.0;
            public int Back_Runner = -1;
            public int Shooter_Exist = 1;

	public AITestData Driver_AI;
	public AITestData Shooter_AI;

	public string PathName = "Path3";

	/// <summary>
	/// Copies every scalar setting and the path name into md; Driver_AI and Shooter_AI are not
	/// transferred.
	/// </summary>
	public void SetData(ref MasterData.MatchData md)
	{
		md.Game_Mode = Game_Mode;
		md.Car_ID = Car_ID;
		md.CarHP = CarHP;
		md.Armor = Armor;
		md.Mobility = Mobility;
		md.Throw_Count = Throw_Count;
		md.Potion_Count = Potion_Count;
		md.Grenade_Attack_Ratio = Grenade_Attack_Ratio;
        md.Back_Runner = Back_Runner;
        md.Shooter_Exist = Shooter_Exist;
        md.PathName = PathName;
	}
}
