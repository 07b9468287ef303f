/*
 * On enable, pushes the ExplosionRigidBody on partsObj along the runner's velocity with a random
 * upward part, scaled by power. On disable, it switches that rigid body off again.
 */
using UnityEngine;


public class StatePartsExplosion : StatePartsComponent
{
    public float power = 1;

    private ExplosionRigidBody explosionRigidBody;

    void Awake()
	{
        explosionRigidBody = OwnerStateParts.partsObj.GetComponent<ExplosionRigidBody>();
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        _Explosion();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        _Reset();
    }

    void _Explosion()
    {
        Vector3 velocity = Vector3.zero;

        if (OwnerStateParts.runner != null)
            velocity = OwnerStateParts.runner.velocity;

        Vector3 explosionDir = velocity;

        if (OwnerStateParts.runner != null)
            explosionDir = velocity;

        // The vertical part is always replaced by a random value from 3 to 4, so with no runner
        // the push is straight up.
        explosionDir.y = UnityEngine.Random.Range(3f, 4f);
        if (explosionRigidBody != null)
        {
            explosionRigidBody.Expolsion(false, explosionDir * power, ForceMode.Force);
        }
        
    }
    void _Reset()
    {
        if (explosionRigidBody != null && explosionRigidBody.gameObject.activeSelf)
        {
            explosionRigidBody.SetActivate(false, false);
        }
    }

    /// <summary>
    /// This empty Update is the one Unity calls for this type, so the base class does not
    /// reposition partsObj every frame here.
    /// </summary>
    void Update()
    {
        
    }
}
