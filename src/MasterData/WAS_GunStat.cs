/*
 * Holds one gun's numeric stats as public float fields and lets callers read any of them by a
 * GunStatType value instead of naming the field.
 */
namespace MasterData
{
	public class WAS_GunStat
	{
		public float damage;
		public float driver_multiplier;
		public float firerate;
		public float decrement;
		public float piercing;
		public float accuracy;
		public float cri_odds;
		public float cri_multiplier;
		public float head_multiplier;
		public float engine_multiplier;
		public float char_multiplier;
		public float car_multiplier;
		public float reload_ratio;
		/// <summary>
		/// Stored as a float like every other stat, so callers that need a round count must convert
		/// it themselves.
		/// </summary>
		public float magazine_size;
		public float sit_time;
		public float stand_time;
		public float swap_in_time;
		public float swap_out_time;
		public float reduce_cri_multiplier;
		public float reduce_head_multiplier;
		public float cri_bullet_odds;
		public float max_recoil_radius;
		public float max_spread_radius;
		public float zoom_time;

		/// <summary>
		/// Each GunStatType case returns exactly one field, and the field names do not always match
		/// the enum names: CRITICAL_ODDS reads cri_odds and CHARACTER_MULTIPLIER reads
		/// char_multiplier. A new stat needs both a field and a case here, or reads fall through to
		/// the default.
		/// </summary>
		public float GetGunStat(GunStatType statType)
		{
			switch(statType)
			{
				case GunStatType.DAMAGE:
					return damage;
				case GunStatType.DRIVER_MULTIPLIER:
					return driver_multiplier;
				case GunStatType.FIRERATE:
					return firerate;
				case GunStatType.DECREMENT:
					return decrement;
				case GunStatType.PIERCING:
					return piercing;
				case GunStatType.ACCURACY:
					return accuracy;
				case GunStatType.CRITICAL_ODDS:
					return cri_odds;
				case GunStatType.CRITICAL_MULTIPLIER:
					return cri_multiplier;
				case GunStatType.HEAD_SHOT_MULTIPLIER:
					return head_multiplier;
				case GunStatType.ENGINE_MULTIPLIER:
					return engine_multiplier;
				case GunStatType.CHARACTER_MULTIPLIER:
					return char_multiplier;
				case GunStatType.CAR_MULTIPLIER:
					return car_multiplier;
				case GunStatType.RELOAD_RATIO:
					return reload_ratio;
				case GunStatType.MAGAZINE_SIZE:
					return magazine_size;
				case GunStatType.SIT_TIME:
					return sit_time;
				case GunStatType.STAND_TIME:
					return stand_time;
				case GunStatType.SWAP_IN_TIME:
					return swap_in_time;
				case GunStatType.SWAP_OUT_TIME:
					return swap_out_time;
				case GunStatType.REDUCE_CRITICAL_MULTIPLIER:
					return reduce_cri_multiplier;
				case GunStatType.REDUCE_HEAD_MULTIPLIER:
					return reduce_head_multiplier;
				case GunStatType.CRITICAL_BULLET_ODDS:
					return cri_bullet_odds;
				case GunStatType.MAX_RECOIL_RADIUS:
					return max_recoil_radius;
				case GunStatType.MAX_SPREAD_RADIUS:
					return max_spread_radius;
				case GunStatType.ZOOM_TIME:
					return zoom_time;
				// A stat type with no case returns -1.0f instead of throwing, so a caller cannot
				// tell it apart from a field that really holds -1.
				default:
					return -1.0f;
			}
		}
	}
}
