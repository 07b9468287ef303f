/*
 * A serializable record that pairs a guide ID and type with a scene target and a wait time. It
 * lazily resolves the matching MasterContentsGuide row from the CSVManager singleton's contents
 * guide table.
 */
using System;
using UnityEngine;
using MasterData;

[Serializable]
public class UserPlayGuideData
{
	public uint ID;
    public UserPlayGuideType Type;
	public uint subValue;

	public GameObject Target;
	public float WaitingSec;

	MasterContentsGuide _data;

	public UserPlayGuideData(uint _id, UserPlayGuideType _type, uint _subvalue, GameObject _target, float _waitingSec)
	{
		ID = _id;
		Type = _type;
		subValue = _subvalue;
		Target = _target;
		WaitingSec = _waitingSec;
	}

	public MasterContentsGuide Data
	{
		get
		{
			// The lookup result is cached. If the lookup leaves _data null, every access repeats
			// it.
			if( _data == null )
				Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.FindData( out _data, ID );

			return _data;
		}
	}
}
