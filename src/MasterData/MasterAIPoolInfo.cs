namespace MasterData
{
    /// <summary>
    /// One AI of a pool. AI_PoolTable reads the columns by position, so the field order follows the
    /// AI pool CSV.
    /// </summary>
    [System.Serializable]
    public class MasterAIPoolInfo
    {
        public uint ID;
        public uint PoolID;
        public string Notes;
        public string BehaviourTreePrefab;
        public float Sensitivity;
        public float CrouchFrequencyTime;
        public float StandFrequencyTime;
        public float Aggresiveness;
        public float Accuracy;
        public float CoreTargetRate;
        public float AimSpeed;
        public float Careful;
        public float FireTermSecMin;
        public float FireTermSecMax;
        public float FireSequentialMin;
        public float FireSequentialMax;
    }
}
