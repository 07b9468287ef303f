/// <summary>
/// Packet kinds of the stream battle packets, numbered as BattleServerPacketHeader.Type.
/// </summary>
public enum PacketType : byte
{
	JoinServer = 1,
	StartLoading = 2,
	BattleReady = 3,
	BattleEvent = 5,
	BattleEnd = 6,
	HPSync = 8,
}
