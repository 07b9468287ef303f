/*
 * Shows a member after a level-up together with its gold per hour at the new level and the gain
 * over the level below. It lowers the background music while open and restores it when closing
 * starts. MemberLevelUpPopupData carries the member to show.
 */
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberLevelUpPopup : PopupBase
    {
        public Transform pivotMemberCardResult;
        public MemberCard prefabMemberCardResult;
        public UILabel labelMemberReward;
        public UILabel labelMemberRewardAdd;

        private MemberCard loadedMemberCard;
        private MemberLevelUpPopupData _levelUpPopupData;
        public override void OnOpenEnter(object data, System.Action callback)
        {
            Singleton.Singleton<SoundManager>.Instance.BGM.VolumeDown(true);
            _levelUpPopupData = data as MemberLevelUpPopupData;

            //로드한적이 없으면 로드
            if (loadedMemberCard == null)
            {
                loadedMemberCard = Instantiate(prefabMemberCardResult);
                PluginUtil.AttachGameObject(loadedMemberCard.transform, pivotMemberCardResult);
            }

            // Synced before member_level is read so both lookups use the member's current level.
            _levelUpPopupData.member.SyncInfo();
            // The rows for level minus one and for level are each turned into gold per hour for
            // the member's grade; if they give 120 and 150, the labels read 150 and a formatted
            // gain of 30.
            MasterData.MasterMemberLevel previousAmount = MasterTable.Instance.GetMasterMemberLevelInfo(_levelUpPopupData.member.member_level - 1);
            MasterData.MasterMemberLevel currentAmount = MasterTable.Instance.GetMasterMemberLevelInfo(_levelUpPopupData.member.member_level);
            uint previoust = previousAmount.GetGoldPerHour(_levelUpPopupData.member.MemberGrade);
            uint currnet = currentAmount.GetGoldPerHour(_levelUpPopupData.member.MemberGrade);

            loadedMemberCard.Init(_levelUpPopupData.member);
            labelMemberReward.text = (currnet).ToString();
            // The gain is computed in uint, so it relies on the new rate being no lower than the
            // previous one.
            labelMemberRewardAdd.text = Localization.Format("Code_Add_Value", currnet - previoust);

            // Broadcasts the member change after the labels are set.
            RadioStation.MemberUpdated();

            base.OnOpenEnter(data, callback);
        }

        public override void OnCloseEnter()
        {
            // Paired with the VolumeDown(true) at the start of OnOpenEnter.
            Singleton.Singleton<SoundManager>.Instance.BGM.VolumeDown(false);
        }
    }

    public class MemberLevelUpPopupData
    {
        public MasterData.Member member;
        public MemberLevelUpPopupData(MasterData.Member mem)
        {
            member = mem;
        }
    }
}
