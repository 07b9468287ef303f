using UnityEngine;

namespace MasterData
{
	/// <summary>
	/// 박스 티켓 입니다.
	/// </summary>

	public class GunCompanyTicketInfo  {
		
		/// <summary>
		/// Ticket count per gun company for this account.
		/// </summary>
		public ulong account_idx;

		public uint gun_company_master_id;
		
		public uint gun_company_ticket_count;
		
	}
}
