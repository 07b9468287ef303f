/*
 * Hands out slots from a prefab's CarBoxPosition list by size. Init marks every slot free, and
 * Locate claims the first free slot of the wanted size, then parents an object under that slot's
 * PropCarBox model point. Init must run before Locate; CreateCarBoxPositionSet calls it right
 * after building the holder.
 */
using UnityEngine;

public class CarBoxPositionSet : MonoBehaviour {
	public CarBoxPosition[] posSets;
	CarBoxLocateInfo[] locateInfo = null;
	
	static public CarBoxPositionSet CreateCarBoxPositionSet(string prefabName)
	{
		CarBoxPositionSet item = Singleton.Singleton<ItemManager>.Instance.CreateCarBoxPositionSetHolder(prefabName);
		item.Init ();
		return item;
	}
	
	public void Init()
	{
		locateInfo = new CarBoxLocateInfo[posSets.Length];
		for(int i=0; i<posSets.Length; i++)
		{
			locateInfo[i].located = false;
			locateInfo[i].posSetIndex = i;
		}
	}
	
	public PropCarBox Locate(Transform obj, MAFIA.UNIT_BOX_SIZE_TYPE sizeType)
	{
		// When no free slot of that size remains, GetIndex returns -1 and slot 0 is reused without
		// being marked, so several objects can share it.
		int index = GetIndex (sizeType);
		PropCarBox box;
		if( index >= 0 ) 
			box = _GetPropCarBox (posSets[index]);
		else
			box = _GetPropCarBox(posSets[0]);
		
		obj.parent = box.childModelPos;
	 	PluginUtil.InitLocalTransform(obj);
		return box;
	}
	
	private int GetIndex(MAFIA.UNIT_BOX_SIZE_TYPE sizeType)
	{
		int ret = -1;
		for(int i=0; i<posSets.Length; i++)
		{
			if(posSets[i].sizeType == sizeType && locateInfo[i].located == false)
			{
				// A claimed slot stays taken until Init is called again.
				locateInfo[i].located = true;
				return i;
			}
		}
		return ret;
	}	
	
	private PropCarBox _GetPropCarBox(CarBoxPosition carpos)
	{
		PropCarBox box = carpos.GetComponent<PropCarBox>();
		return box;
	}
}
