namespace Game.Tests
{
	public static class FamilyUi
	{
		/// <summary>The player as the login left them: account, nickname and, for a family index other than 0, a family with them in it.</summary>
		public static void Player(ulong familyIdx, MAFIA.Family.FamilyGrade grade = MAFIA.Family.FamilyGrade.Member, uint memberCount = 2)
		{
			LocalUserData user = LocalUserData.Instance;
			user.account_idx = 1001;
			user.account = new MasterData.WasObject_Account { account_idx = 1001, user_nickname = "Vito" };
			user.league = new MasterData.WASObjectLeague { account_idx = 1001, user_nickname = "Vito" };
			if (familyIdx == 0)
				return;
			user.family = new MasterData.WASObject_Family { family_idx = familyIdx, family_name = "Corleone", family_member_count = memberCount };
			user.family_member = new[] { new MasterData.WASObject_FamilyMember { family_idx = familyIdx, account_idx = 1001, user_nickname = "Vito", family_member_grade = (uint)grade } };
		}
	}
}
