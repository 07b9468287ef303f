/*
 * Tags a map object with an integer ID set in the inspector.
 */
using UnityEngine;

public class MapObjectIdentifier : MonoBehaviour
{
	public int	objectID;
}
