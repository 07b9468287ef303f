/*
 * Sponsor ready scene; the company name is sent to the FSM as the event name.
 */
using UnityEngine;

public class ReadyForSponsorBattle : ReadyForBattleBase {
	public void SetCompanyInfo(string companyName) {
		FSM.SendEvent(companyName);
	}
}
