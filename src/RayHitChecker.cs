/*
 * Casts a ray up to 50 units against the layer mask and reports whether it hit; hb stays null.
 */
using UnityEngine;
using MafiaDebug;

public class RayHitChecker : HitChecker
{
    public override bool FindHittedObj(Ray r, out RaycastHit rch, int targetLayer, out HitBox hb)
    {
        hb = null;
        RaycastHit tmp = new RaycastHit();

        bool hitted = false;
        if (Physics.Raycast(r, out rch, 50.0f, targetLayer))
        {
            hitted = true;
        }
        return hitted;
    }
}
