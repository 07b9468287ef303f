using System;
using Singleton;

/// <summary>
/// Sends a chain object on to its next target. The sender only sends it; every client, the sender
/// included, moves the object when the packet comes back.
/// </summary>
[Serializable]
public class BP_MOVE_CHAIN_OBJECT : BattlePacketDataBase
{
	public BattleSmartObjectID smartObjectID;
	public int targetUnitID;

	protected override BATTLEPACKETID PacketId
	{
		get { return BATTLEPACKETID.MOVE_CHAIN_OBJECT; }
	}

	public override void RcvMessage()
	{
		FireChainStrayBullet chain = Singleton<BattleSmartObjectManager>.Instance.Get(smartObjectID) as FireChainStrayBullet;
		if (chain != null)
		{
			chain.MoveNext(this);
		}
	}
}
