/*
 * Spawns an effect at this object's pose, gives it a lifetime equal to the effect's particle delay
 * plus duration, optionally places it beside a target, then destroys this object.
 */
using UnityEngine;

public class Boomable : MonoBehaviour
{
    public GameObject eff;
    private bool isBackRunner = false;
    private ParticleSystem particleSystem;

    // Use this for initialization
    void Awake()
    {
        particleSystem = GetComponent<ParticleSystem>();
    }

    void Boom(Transform target = null)
    {
        var temp = GameObject.Instantiate(eff, transform.position, transform.rotation);
        var ps = temp.GetComponent<ParticleSystem>();
        var autoDestroy = temp.AddComponent<AutoDestroy>();
        if(autoDestroy != null && particleSystem != null && ps != null)
        {
            // Only set when this object also has a ParticleSystem.
            autoDestroy.activeTime = ps.startDelay + ps.duration;
        }
        if (target)
        {
            // Parenting first makes the offset below use the target's local axes; for example,
            // +0.35 on z is ahead of the target, -0.35 behind it for a back runner.
            temp.transform.parent = target;
            temp.transform.localPosition = new Vector3(0, 0.1f, isBackRunner ? -0.35f : 0.35f);
            // Setting the parent directly keeps the world position, so the effect stays put but
            // does not follow the target.
            temp.transform.parent = target.parent;
            temp.transform.rotation = Quaternion.identity;
        }
        Destroy(gameObject);
    }

    private void SetIsBackRunner(bool b)
    {
        isBackRunner = b;
    }
}
