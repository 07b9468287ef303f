/*
 * Marks a transform as the stand pivot for each listed master gun ID.
 */
using UnityEngine;

public class GunStandPosition : MonoBehaviour
{
	public uint[] gunMasterIDList;
}
