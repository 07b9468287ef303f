/// <summary>
/// Per-cell data: the skin ID and whether to show the NEW marker.
/// </summary>
public class CarSkinButtonData  
{
	public CarSkinButtonData(uint car_skin_id, bool is_new_skin)
	{
		isNewSkin = is_new_skin;
		carSkinID = car_skin_id;
	}

	public bool isNewSkin;
	public uint carSkinID;
}
