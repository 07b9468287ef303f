/*
 * System alarm row keyed by Type1 and Type2, with an icon name, priority, duration in seconds and
 * display text.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterSystemAlarm
    {
        public uint Type1;
        public uint Type2;
        public string IconName;
        public uint Priority;
        public uint Duration; // 유지 시간, 초
        public string Local_txt01;
    }
}
