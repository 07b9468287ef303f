using UnityEngine;

/// <summary>
/// Finds what a shot ray hits. Every shooter shoots through one; the local user's shooter uses
/// the one on the user camera.
/// </summary>
public abstract class HitChecker : MonoBehaviour
{
	public abstract bool FindHittedObj(Ray r, out RaycastHit rch, int targetLayer, out HitBox hb);
}
