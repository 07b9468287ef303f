/*
 * Ready scene that re-runs Init whenever a gun is equipped while it is enabled; Init hides the NPC
 * stand, and ReadyForPVE fills it.
 */
using UnityEngine;

public class ReadyForBattle : ReadyForBattleBase {
	public ReadyForPVEBattleStand NPCStand;

	void OnEnable() {
		RadioStation.OnGunEquipped += Init;
	}

	void OnDisable() {
		RadioStation.OnGunEquipped -= Init;
	}

	public override void Init() {
		base.Init();
		NPCStand.gameObject.SetActive(false);
	}

	public void ReadyForPVE(uint carID, uint npcID1, uint npcID2, uint npcID3, MAFIA.PVE mode) {
		NPCStand.UpdateStand(carID, npcID1, npcID2, npcID3, mode);
	}
}
