/*
 * Serializable data row holding one AI's gun and character IDs and its double-valued tuning
 * numbers, with no logic of its own.
 */
namespace MasterData
{
    /// <summary>
    /// Settings of one PVE AI.
    /// </summary>
    [System.Serializable]
    public class AIData
    {
        /// <summary>
        /// Signed int IDs, unlike the uint IDs of the other master rows.
        /// </summary>
        public int Gun_ID;
        public int Character_ID;
        public double Health;
        public double Health_Regen;
        public double RegenMax_Ratio;
        public double Gun_Attack_Ratio;
        public double Accuracy;
        public double Aggressive;
        public double Aim_Speed;
        public double Coolness;
        public double Neutrality;
    }
}
