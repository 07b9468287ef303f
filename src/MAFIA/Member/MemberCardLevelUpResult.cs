/*
 * Card variant that, after the base fill, also shows the localized master name and the member's
 * name label.
 */
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberCardLevelUpResult : MemberCard
    {        
        public UILabel labelName;
        public UILabel labelNameLevel;

		public override void Init (MasterData.Member member)
		{
			base.Init (member);
			
			this.labelName.text = Localization.Get( member.Master.MemberName );
			this.labelNameLevel.text = member.MemberName;
		}
    }
}
