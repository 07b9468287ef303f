/*
 * After the base Init, creates a child NetController_Normal_AI and links it back to this manager
 * as its netController.
 */
using UnityEngine;


using MafiaPacket;

public class BattleSceneManager_Normal_AI : BattleSceneManager_Normal_Base
{
	public BattleSceneManager_Normal_AI(){}

	public override void Init(System.Object sendData)
	{
		base.Init(sendData);

		GameObject server = new GameObject(typeof(NetController_Normal_AI).Name);
		netController = server.AddComponent<NetController_Normal_AI>();
		netController.transform.parent = transform;
		netController.OwnerManager = this;

	}
}
