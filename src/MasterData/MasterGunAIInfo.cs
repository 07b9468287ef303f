namespace MasterData
{
    /// <summary>
    /// GunAITable reads the columns by position, so the field order follows the GunAI CSV.
    /// </summary>
    [System.Serializable]
    public class MasterGunAIInfo
    {
        public uint ID;
        public string Desc;
        public float FireTermSecMin;
        public float FireTermSecMax;
        public float FireSequentialMin;
        public float FireSequentialMax;
        public float CrouchFreMinRatio;
        public float CrouchFreMaxRatio;
        public float AggressiveMinRatio;
        public float AggressiveMaxRatio;
    }
}
