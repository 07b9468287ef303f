/// <summary>
/// A donation notice waiting to be sent to the chat server; repeats for the same message add to
/// count and move sendTime back.
/// </summary>
public class DelayedDonationUpdate
{
	public ulong messageIndex;
	public ulong toUserIndex;
	public uint gunID;
	public uint count;
	public string fromUserName;
	public float sendTime;

	public DelayedDonationUpdate(ulong messageIndex, ulong toUserIndex, uint gunID, uint count, string fromUserName, float sendTime)
	{
		this.messageIndex = messageIndex;
		this.toUserIndex = toUserIndex;
		this.gunID = gunID;
		this.count = count;
		this.fromUserName = fromUserName;
		this.sendTime = sendTime;
	}
}
