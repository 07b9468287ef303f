/*
 * Holds the shared family constants: zero as the "no family" ID, a page size of 50 families, and
 * press and repeat timings.
 */
using MAFIA.Chat;

namespace MAFIA.Family
{
    public class DefsFamily
    {
        // 혈맹에 가입해 있지 않음
        public const uint	noFamilyID							= 0;

		public const int	leastOwnedGunCount					= 1;

        public const uint	familyCountPerPage					= 50;

		public const float	waitForFriendlyBattleTime			= 150;

		public const float	pressedThreshold					= 0.5f;

		public const float	pressedRepeatRate					= 0.1f;
		public const float	pressedDonateRepeatRate				= 0.5f;
    }
}
