using System.Collections.Generic;

namespace MasterData
{
    /// <summary>
    /// One level of a member collection group: the members it needs and the bonus it gives. Up to
    /// five members are listed; a zero MemberID is an empty slot.
    /// </summary>
    [System.Serializable]
    public class MasterMemberCollection
    {
        public uint CollectionID;
        public uint Group;
        public uint Level;
        /// <summary>
        /// What the bonus applies to, a DefsMember.MemberCollectionBuffType value.
        /// </summary>
        public uint Type;
        /// <summary>
        /// The bonus as a DefsMember.MemberCollectionType name; also its text's format key and its
        /// sprite name.
        /// </summary>
        public string Func;
        public float Value;
        public string Name;
        public uint MemberID1;
        public uint MemberLevel1;
        public uint MemberID2;
        public uint MemberLevel2;
        public uint MemberID3;
        public uint MemberLevel3;
        public uint MemberID4;
        public uint MemberLevel4;
        public uint MemberID5;
        public uint MemberLevel5;

        /// <summary>
        /// None when Func is not a MemberCollectionType name.
        /// </summary>
        public DefsMember.MemberCollectionType CollectionType
        {
            get
            {
                try
                {
                    return (DefsMember.MemberCollectionType)System.Enum.Parse(typeof(DefsMember.MemberCollectionType), Func);
                }
                catch (System.ArgumentException)
                {
                    return DefsMember.MemberCollectionType.None;
                }
            }
        }

        public List<MemberCollectionMemberInfoCellData> GetMemberList()
        {
            List<MemberCollectionMemberInfoCellData> result = new List<MemberCollectionMemberInfoCellData>();
            uint[] ids = new uint[] { MemberID1, MemberID2, MemberID3, MemberID4, MemberID5 };
            uint[] levels = new uint[] { MemberLevel1, MemberLevel2, MemberLevel3, MemberLevel4, MemberLevel5 };
            for (int i = 0; i < ids.Length; ++i)
            {
                if (ids[i] != 0)
                    result.Add(new MemberCollectionMemberInfoCellData(ids[i], levels[i]));
            }
            return result;
        }

        /// <summary>
        /// True when the user owns every listed member at its required level or above.
        /// </summary>
        public bool IsClear()
        {
            List<MemberCollectionMemberInfoCellData> members = GetMemberList();
            for (int i = 0; i < members.Count; ++i)
            {
                Member member = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(members[i].memberID);
                if (member == null || member.member_level < members[i].memberLevel)
                    return false;
            }
            return true;
        }
    }
}
