namespace MasterData
{
    [System.Serializable]
    public class MasterMailCategory // T_MailCategory
    {
        public uint ID;
        public string Icon_Rsprite; // Group 내에서 Parents Object Name
    }
}
