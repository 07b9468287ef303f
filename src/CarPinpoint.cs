/*
 * Scores how close a ray passes to this point. It can also shake its children along local z, and
 * the shake slows down until the component turns itself off.
 */
using UnityEngine;

public class CarPinpoint : MonoBehaviour {
    public const float MIN_RATIO = 0.25f;
    public const float BIG_DAMAGE_RATIO = 0.85f;
    private const float MAX_DAMAGE_RANGE = 0.075f;
	private const float RANGE = 0.3f;

    private bool isVibration = false;
    private bool increasePeriod;
    private float period;
    private float height;

    public float GetRatio(Ray r)
    {
        // Ray keeps its direction at unit length, so this is the point's distance from the ray's
        // line.
        float dist = Vector3.Cross(r.direction, (transform.position - r.origin)).magnitude;
        
        // Full score up to 0.075 away, falling linearly to 0 at 0.3 and floored at 0.25 from about
        // 0.244 outward. A distance of 0.1875 scores 0.5.
        float ratio = 1 - (dist - MAX_DAMAGE_RANGE) / (RANGE - MAX_DAMAGE_RANGE);
        return Mathf.Clamp(ratio, MIN_RATIO, 1.0f);
    }

    public void StartVibration()
    {
        isVibration = true;
        increasePeriod = false;

        period = 0.05f;
        height = 0.004f;
    }

    public void EndVibration()
    {
        increasePeriod = true;
    }

    void Update()
    {
        if (isVibration)
        {
            if (period == 0)
                return;

            if (increasePeriod)
            {
                // After EndVibration the period grows by 0.25 per second, slowing the shake.
                // Starting from 0.05 it passes 1.5 after about 5.8 seconds, and the component then
                // disables itself with the children left at their last offset.
                period += Time.deltaTime * 0.25f;

                if(period > 1.5f)
                {
                    enabled = false;
                    return;
                }
            }

            float vibrationVal = Mathf.Sin(Time.time / period * Mathf.PI) * height;

            for(int i=0; i<transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                Vector3 localPos = child.localPosition;
                localPos.z = vibrationVal;
                child.localPosition = localPos;
            }
        }
    }

    void OnDrawGizmos()
    {
        Color originalColor = Gizmos.color;
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, RANGE);
        Gizmos.color = originalColor;
    }
}
