using System;
using UnityEngine;
using Singleton;

/// <summary>
/// Ends a chain object on every client: the object is destroyed, which also takes it out of
/// BattleSmartObjectManager.
/// </summary>
[Serializable]
public class BP_END_CHAIN_OBJECT : BattlePacketDataBase
{
	public BattleSmartObjectID smartObjectID;

	protected override BATTLEPACKETID PacketId
	{
		get { return BATTLEPACKETID.END_CHAIN_OBJECT; }
	}

	public override void RcvMessage()
	{
		BattleSmartObjectBase chain = Singleton<BattleSmartObjectManager>.Instance.Get(smartObjectID);
		if (chain != null)
		{
			UnityEngine.Object.Destroy(chain.gameObject);
		}
	}
}
