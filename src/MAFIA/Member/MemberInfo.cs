/*
 * Panel that shows a member card with the member's name and an optional hourly reward. The card is
 * created from a prefab on first use and then reused. SetMember shows an owned member and turns
 * objectMasterOff on; SetMemberMaster shows master-only data with the gauge off and turns that
 * object off. OnMemberInfo opens the description popup only for an owned member set through
 * SetMember.
 */
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberInfo : MonoBehaviour
    {
        public MemberCard prefabMemberCard;
        public Transform pivotMemberCard;
        public UILabel memberName;
        public GameObject objectMasterOff;
        public UILabel labelMemberReward;

        MemberCard loadedMemberCard;
        MasterData.Member currentMember;

        uint upgradeExp;
        public uint UpgradeExp { get { return upgradeExp; } }

        public MemberCard CurrentCard { get { return loadedMemberCard; } }

        public void SetMember(MasterData.Member member)
        {
            // Members without master data are ignored, and the panel keeps its previous content.
            if (member == null || member.Master == null)
                return;

            currentMember = member;
            if (loadedMemberCard == null)
            {   
                loadedMemberCard = Instantiate(prefabMemberCard) as MemberCard;
                PluginUtil.AttachGameObject(loadedMemberCard.transform, pivotMemberCard);
            }

            loadedMemberCard.Init(currentMember);

            if (labelMemberReward != null)
            {
                // Shows the raw number without group separators.
                labelMemberReward.text = currentMember.member_job_reward_gold_per_hour.ToString();
            }

            memberName.text = currentMember.MemberName;
            objectMasterOff.SetActive(true);
        }

        public void SetMemberMaster(MasterData.MasterMember memberMaster)
        {
            if (memberMaster == null)
                return;

            if (loadedMemberCard == null)
            {   
                loadedMemberCard = Instantiate(prefabMemberCard) as MemberCard;
                PluginUtil.AttachGameObject(loadedMemberCard.transform, pivotMemberCard);
            }

            // false hides the count gauge, since the player does not own this member.
            loadedMemberCard.InitMaster(memberMaster, false);
            memberName.text = memberMaster.MemberName;
            objectMasterOff.SetActive(false);
        }

        public void OnMemberInfo() {
            if (currentMember == null)
                return;

            PopupManager.Open<MemberDescriptionPopup>(currentMember.member_master_id);
        }		   
    }
}
