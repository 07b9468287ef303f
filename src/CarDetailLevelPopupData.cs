/// <summary>
/// Holds the car id, its owned level, the highest selectable level and whether the player owns it;
/// CarDetailLevelPopup uses these to bound level-ups.
/// </summary>
public class CarDetailLevelPopupData 
{
	public uint masterID;
	public uint level;
	public uint maxLevel;
	public bool isMine;
	
	public CarDetailLevelPopupData(uint master_id, uint car_level, uint max_level, bool is_mine)
	{
		masterID = master_id;
		level = car_level;
		maxLevel = max_level;
		isMine = is_mine;
	}
}
