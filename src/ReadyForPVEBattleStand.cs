/*
 * Sets up the PvE ready scene according to the mode. Minion modes place a car and up to three
 * NPCs, boss modes place a car and a boss, and truck events place only the truck. The character
 * models on all four NPC stands are destroyed first, so models from an earlier call are not left
 * behind.
 */
using UnityEngine;

public class ReadyForPVEBattleStand : MonoBehaviour {
	public CarStand carStand;
	public CarStand truckStand;

	public NPCStand npcStand1;
	public NPCStand npcStand2;
	public NPCStand npcStand3;
	public NPCStand bossStand;

	public void UpdateStand(uint carID, uint npcID1, uint npcID2, uint npcID3, MAFIA.PVE mode) {
		if (npcStand1.characterModel != null) {
			Destroy(npcStand1.characterModel);
		}

		if (npcStand2.characterModel != null) {
			Destroy(npcStand2.characterModel);
		}

		if (npcStand3.characterModel != null) {
			Destroy(npcStand3.characterModel);
		}

		if (bossStand.characterModel != null) {
			Destroy(bossStand.characterModel);
		}

		this.gameObject.SetActive(true);

		// Modes not listed leave every stand empty after the cleanup.
		switch (mode) {
		case MAFIA.PVE.TableBattle:
		case MAFIA.PVE.Story_Minions:
		case MAFIA.PVE.Event_Minions:
			carStand.SetCar(carID);
			
			// With three ids, all three stands are used. With two, the second NPC goes on stand 3
			// and stand 2 stays empty. A lone NPC plays ready pose 2. If npcID1 is 0, no NPC is
			// placed.
			if(npcID1 != 0 && npcID2 != 0 && npcID3 != 0) {
				_SetStand(npcID1, npcStand1);
				_SetStand(npcID2, npcStand2);
				_SetStand(npcID3, npcStand3);
				npcStand1.PlayReadyAnimation(1);
				npcStand2.PlayReadyAnimation(2);
				npcStand3.PlayReadyAnimation(3);
			}
			else if (npcID1 != 0 && npcID2 != 0) {
				_SetStand(npcID1, npcStand1);
				_SetStand(npcID2, npcStand3);
				npcStand1.PlayReadyAnimation(1);
				npcStand3.PlayReadyAnimation(3);
			}
			else if(npcID1 != 0) {
				_SetStand(npcID1, npcStand1);
				npcStand1.PlayReadyAnimation(2);
			}
			
			break;
		case MAFIA.PVE.Boss:
		case MAFIA.PVE.Event_Boss:
			carStand.SetCar(carID);
			// Boss modes pass only npcID1, marked as the boss.
			_SetStand(npcID1, bossStand, true);
			bossStand.PlayReadyAnimation(1);
			break;
		case MAFIA.PVE.Event_Truck:
			truckStand.SetCar(carID);
			break;
		}
	}

	void _SetStand(uint npcID, NPCStand stand, bool isBoss = false) {
	}
}
