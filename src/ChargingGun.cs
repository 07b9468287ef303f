/*
 * Declares ChargingGun as a ManualZoomGun with no members of its own.
 */
using UnityEngine;

public class ChargingGun : ManualZoomGun
{

}
