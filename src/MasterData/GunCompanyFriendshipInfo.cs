using UnityEngine;

namespace MasterData
{
	/// <summary>
	/// 유저의 개인별 친밀도
	/// </summary>

	public class GunCompanyFriendshipInfo  {
		
		/// <summary>
		/// Per-account friendship progress with one gun company. The point value counts up toward
		/// max_point within the current level.
		/// </summary>
		public ulong account_idx;

		public uint gun_company_master_id;
		
		public uint gun_company_friendship;

		/// <summary>
		/// 친밀도, 레벨
		/// </summary>
		public uint gun_company_friendship_level;
		
		/// <summary>
		/// 친밀도, 포인트
		/// </summary>
		public uint gun_company_friendship_point;		
		
		/// <summary>
		/// 친밀도, 최대포인트
		/// </summary>
		public uint gun_company_friendship_max_point;

		public MasterGunCompany Master
		{ 			
			get
			{
				// Looked up on every access and never cached.
				return MasterTable.Instance.GetMasterGunCompany( gun_company_master_id );				
			}
		}						

	}
}
