/*
 * Card variant that also shows hourly job gold scaled by timeWeight and truncated to an int, e.g.
 * 1000 per hour with weight 1.5 shows +1,500.
 */
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberCardJobSelect : MemberCard
    {
        public GameObject rewardInfo;
        public UILabel labelRewardAmount;
        [HideInInspector]
        public float timeWeight = 1.0f;
        

        public override void Init(MasterData.Member member)
        {
            base.Init(member);

            if (null != rewardInfo && null != member)
            {   
                int reward = (int)((float)member.member_job_reward_gold_per_hour * timeWeight);
                labelRewardAmount.text = string.Format("+{0}", reward.ToString("N0"));
            }
        }
    }    
}
