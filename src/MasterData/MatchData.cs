/*
 * A plain serializable record with public fields only, so a serializer can fill it directly;
 * nothing here reads, checks or limits the values.
 */
namespace MasterData
{
    /// <summary>
    /// Settings of one PVE match.
    /// </summary>
    [System.Serializable]
    public class MatchData
    {
        public string Game_Mode;
        public int Car_ID;
        public double CarHP;
        public double Armor;
        public int Mobility;
        public int Throw_Count;
        public int Potion_Count;
        public double Grenade_Attack_Ratio;
        public int Back_Runner;
        public int Shooter_Exist;
        public string PathName;
    }
}
