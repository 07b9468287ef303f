/*
 * Base class for PvP box views, each drawn from one box.
 */
using UnityEngine;

public abstract class PvpBoxStatus : MonoBehaviour
{
    public GameObject boxIconObject;
    public Vector3 boxScale;
    public abstract void UpdatePvpBox(MasterData.WasObject_LeaguePvPBox pvpBox);
}
