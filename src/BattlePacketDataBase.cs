using System;
using MafiaPacket;
using Singleton;

/// <summary>
/// A battle event relayed to the other players as one BattleData blob: SendMessage serializes the
/// packet with SerializationHelper, and BattlePlayerRcvPacketHandler deserializes it by
/// battle_data_type and calls RcvMessage.
/// </summary>
[Serializable]
public abstract class BattlePacketDataBase
{
	protected abstract BATTLEPACKETID PacketId { get; }

	public abstract void RcvMessage();

	public void SendMessage()
	{
		byte[] bytes = new SerializationHelper().Add(this);

		BattleData data = new BattleData();
		data.battle_data_type = (int)PacketId;
		data.dummy_data = bytes;
		data.dummy_data_count = bytes.Length;

		Singleton<BattleServerClient>.Instance.sendPacketHandler.SendBattleData(data);
	}
}
