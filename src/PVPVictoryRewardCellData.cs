/// <summary>
/// Data for one PvPVictoryRewardCell. The parameterless constructor makes the "empty reward"
/// placeholder with all values zero. The other constructors mark the cell as a real reward, and
/// only the four-argument one sets the hot-time flag; the BaseReward constructor leaves it false.
/// </summary>
public class PvPVictoryRewardCellData
{
    public bool IsEmptyReward;

    public uint rewardType1;
    public uint rewardType2;
    public uint rewardAmount;
	public bool nowHotTime = false;

    public PvPVictoryRewardCellData()
    {
        IsEmptyReward = true;
        rewardType1 = 0u;
        rewardType2 = 0u;
        rewardAmount = 0u;
    }

	public PvPVictoryRewardCellData(uint type1, uint type2, uint amount, bool hotTime)
	{
		IsEmptyReward = false;
		rewardType1 = type1;
		rewardType2 = type2;
		rewardAmount = amount;
		nowHotTime = hotTime;
	}

    public PvPVictoryRewardCellData(MasterData.BaseReward rewardData)
    {
        IsEmptyReward = false;
        rewardType1 = rewardData.type1;
        rewardType2 = rewardData.type2;
        rewardAmount = rewardData.amount;
    }

}
