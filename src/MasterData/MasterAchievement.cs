using System;
using DefsAchievementNamespace;

namespace MasterData
{
    /// <summary>
    /// Acheivement 목표 하나에 대한 정보.
    /// </summary>
    [System.Serializable]
    public class MasterAchievement // T_Achievement
    {
        public uint ID;
        public string AchievementType; // 업적 타입 (DefsAchievementNamespace.AchievementType)
        public uint Value1; // 클리어 값1
        /// <summary>
        /// This scales down a large target value; the clear check compares against it as stored.
        /// </summary>
        public uint Value2; // 클리어 값2 (2888 = 8888888에 해당.)

        public string iOS; // reward_name = ""
        public string Android; // reward_name = "<achievement-id>"

        /// <summary>
        /// 업적의 타입 Enum을 가져옵니다.
        /// </summary>
        public DefsAchievementNamespace.AchievementType AchievementEnumType
        {
            // Parsed again on every read. Throws on unknown or null text.
            get { return (DefsAchievementNamespace.AchievementType)Enum.Parse(typeof(DefsAchievementNamespace.AchievementType), this.AchievementType); }
        }

        /// <summary>
        /// 업적 타입의 아이디 스트링을 가져옵니다.
        /// </summary>
        public string AchievementID
        {
            // Returns the Android ID on every platform; the iOS field is never read.
            get { return this.Android; }
        }

        /// <summary>
        /// 해당 업적을 클리어 했는지 여부를 확인합니다.
        /// </summary>
        /// <param name="value1">검사할 값1.</param>
        /// <param name="value2">검사할 값2.</param>
        /// <returns>클리어 여부.</returns>
        public bool IsCleared(uint value1, uint value2)
        {
            if (this.Value2 == 0)
            {
                if (this.Value1 <= value1)
                {
                    return true;
                }
            }
            else
            {
                // value1 을 Value 1에 맞아야 함
                if (this.Value1 == value1)
                {
                    if (this.Value2 <= value2)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
