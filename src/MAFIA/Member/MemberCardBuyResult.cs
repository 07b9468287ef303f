/*
 * Card variant for a gacha result. It looks up the owned member by the result's master id and
 * fills the card through Init. It then adds the localized name, the member's name label and the
 * result count through a multiply format. The portrait stays hidden while Init runs.
 */
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberCardBuyResult : MemberCard
    {
        public UILabel labelName;
        public UILabel labelNameLevel;
        public UILabel labelAddCount;        

        public void Init(MasterData.WasObject_GachaMemberInfo gachaMemberInfo)
        {
            spritePortrait.gameObject.SetActive(false);
            MasterData.Member member = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(gachaMemberInfo.member_master_id);
            this.Init(member);
            spritePortrait.gameObject.SetActive(true);

            labelName.text        = Localization.Get(member.Master.MemberName);
            labelNameLevel.text   = member.MemberName;
            labelAddCount.text    = Localization.Format("Code_Multiply_Value", gachaMemberInfo.count);
        }
    }        
}
