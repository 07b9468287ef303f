/*
 * Holds member constants and enums, plus four comparers that put the larger key first when
 * sorting. The two Member comparers read level, master id and the master record's color group
 * straight from each member. The MasterMember comparers work on master records instead. The level
 * one looks up the player's owned copy through LocalUserData.
 */
using System.Collections;
using System.Collections.Generic;
using MasterData;
using UnityEngine;

public class DefsMember
{
    // Member Type
    public const uint MemberNone = 0;

    /// <summary>
    /// Sorts higher member_level first, because r is compared to l. Ties fall back to ascending
    /// member_master_id. Example: levels 5 and 3 give 3.CompareTo(5) &lt; 0, so the level-5 member
    /// comes first.
    /// </summary>
    public class MemberComparerLevel : IComparer<Member>
    {
        public int Compare(Member l, Member r)
        {
            int temp = (r.member_level).CompareTo(l.member_level);
            if (temp == 0)
                return (l.member_master_id).CompareTo(r.member_master_id);

            return temp;
        }
    }

    /// <summary>
    /// Sorts by descending color group, then by descending member_master_id. It dereferences Master
    /// on both members being compared.
    /// </summary>
    public class MemberComparerColor : IComparer<Member>
    {
        public int Compare(Member l, Member r)
        {
            int temp = r.Master.ColorGroup.CompareTo(l.Master.ColorGroup);
            if (temp == 0)
                return (r.member_master_id).CompareTo(l.member_master_id);

            return temp;
        }
    }

    public class MasterMemberComparerLevel : IComparer<MasterMember>
    {
        public int Compare(MasterMember l, MasterMember r)
        {
            // Each comparison queries LocalUserData twice. A master the player does not own sorts
            // as level 0, after any owned member of level 1 or more. Ties are ordered by
            // descending ID.
            uint leftLevel = 0;
            uint rightLevel = 0;

            // 보유 Member 정보가 없으면 레벨 0으로 간주
            Member memberLeft = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(l.ID);
            if (memberLeft != null)
                leftLevel = memberLeft.member_level;
            Member memberRight = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(r.ID);
            if (memberRight != null)
                rightLevel = memberRight.member_level;

            int result = rightLevel.CompareTo(leftLevel);
            if (result == 0)
                result = (r.ID).CompareTo(l.ID);

            return result;
        }
    }

    public class MasterMemberComparerColor : IComparer<MasterMember>
    {
        public int Compare(MasterMember l, MasterMember r)
        {
            int result = (r.ColorGroup).CompareTo(l.ColorGroup);
            if (result == 0)
                result = (r.ID).CompareTo(l.ID);

            return result;
        }
    }


#region ENUM
    // Member 상태
    public const uint MEMBER_STATUS_NONE = 0;
    public const uint MEMBER_STATUS_JOB_READY = 1;
    public const uint MEMBER_STATUS_JOB_START = 2;

    public enum MemberCollectionType
    {
        None = 0,
        IncreaseCharHPPercent = 1,
        IncreaseCharArmor = 2,
        IncreaseCarHPPercent = 3,
        IncreaseCarArmor = 4,
    }

    // Member 버프, 증가타입을 정의함.
    // 이 타입은 실제 캐릭터의 인벤토리..와는 다르며, OBJECT의 종류를 의미함.
    public enum MemberCollectionBuffType
    {
        CharacterType = 2,          // 캐릭터
        CarType = 3,                // 차량
    }

    public enum MemberGrade
    {
        None = 0,       // 0
        Common = 1,     // 1
        Rare = 2,       // 2
        Epic = 3        // 3
    }

#endregion // ENUM
}
