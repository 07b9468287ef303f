/*
 * On Start, when the option HandleType is non-zero, each configured object is moved under its
 * entry's anchor, keeps its local position, and has X mirrored when the entry asks for it. A null
 * anchor or target is logged and skipped.
 */
using UnityEngine;
using System.Collections.Generic;

using Singleton;
using MafiaDebug;

namespace DuelController
{
	public class InitailizeDuelController : MonoBehaviour
	{
		public List<HandedObject> leftHandedList;

		void Start()
		{
			if(Singleton<Option>.Instance.HandleType != 0 )
			{
				// 왼손 잡이
				for (int i = 0; i < leftHandedList.Count; ++i )
				{
					SetLeftHanded( leftHandedList[i] );
				}
			}
		}

		void SetLeftHanded(HandedObject obj)
		{
			if(  obj.destAncher == null )
			{
				MafiaDebug.Debug.LogError( "SetLeftHanded : destAncher is null" );
				return;
			}

			for( int i = 0; i < obj.targetObjects.Count; ++i )
			{
				if( obj.targetObjects[i] == null )
				{
					MafiaDebug.Debug.LogError( "SetLeftHanded : targetObjects(" + i + ") is null" );
					continue;
				}

				GameObject	tObj = obj.targetObjects[i];

				if( tObj.transform == null ) 
				{
					MafiaDebug.Debug.LogError( "SetLeftHanded : targetObjects(" + tObj.name + ")'s transform is null" );
					continue;
				}
				Vector3	pos = tObj.transform.localPosition;
				// Setting parent keeps the world position, so the saved local position is written
				// back afterwards. With invertXAxis set, local (0.2, 0, 0.5) becomes (-0.2, 0,
				// 0.5).
				tObj.transform.parent = obj.destAncher.transform;

				if( obj.invertXAxis )
				{
					pos.x *= -1.0f;
				}
				tObj.transform.localPosition = pos;
			}
		}

		[System.Serializable]
		public class HandedObject
		{
			public GameObject				destAncher;
			public List<GameObject>			targetObjects;
			public bool						invertXAxis;
		}
	}
}
