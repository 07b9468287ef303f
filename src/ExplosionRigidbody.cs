/*
 * Turns an object into loose physics debris on demand and puts it back later. Awake records the
 * rigidbody, its local transform, the layer and the parent, then parks the object as kinematic.
 * Activation unparents it, turns on gravity, moves it to the PhysicsObject layer and starts a
 * settle routine. Deactivation restores every recorded value. Expolsion activates the piece and
 * pushes it with a randomly scaled force, optionally doing the same for every ExplosionRigidBody
 * below it.
 */
using UnityEngine;
using System.Collections;

public class ExplosionRigidBody : MonoBehaviour
{
    public Rigidbody _rigidbody;

    Vector3 initPos = Vector3.zero;
    Vector3 initScale = Vector3.one;
    Quaternion initRot = Quaternion.identity;

    /// <summary>
    /// Multiplier bounds for Random.Range; with the default 0.5 to 1.5, a force of 100 lands
    /// between 50 and 150.
    /// </summary>
    public Vector2 forceRange = new Vector2(0.5f, 1.5f);

    [System.NonSerializedAttribute]
    public float defaltMass = 3;

    int originLayer;
    int physicsLayer;

    BoxCollider tempCollider;
    Transform originParent;

    ExplosionRigidBody[] childs;

    void Awake()
    {
        // A missing rigidbody is added with defaltMass and put to sleep, so the object holds still
        // until it is activated.
        _rigidbody = GetComponentInChildren<Rigidbody>();

        if (_rigidbody == null)
        {
            _rigidbody = gameObject.AddComponent<Rigidbody>();
            _rigidbody.mass = defaltMass;
            _rigidbody.Sleep();
        }

        originLayer = gameObject.layer;
        physicsLayer = LayerMask.NameToLayer("PhysicsObject");

        // The values come from the rigidbody's own transform, which may belong to a child, so
        // deactivation can put that same transform back.
        initPos = _rigidbody.transform.localPosition;
        initRot = _rigidbody.transform.localRotation;
        initScale = _rigidbody.transform.localScale;

        originParent = transform.parent;

        // GetComponentsInChildren includes this component itself; the loops below pass recursive
        // false, so the calls stop after one level.
        childs = GetComponentsInChildren<ExplosionRigidBody>();

        _DeActivate(false);
    }

    /// <summary>
    /// recursive 설정시, 하위 자식들까지 Activate, DeActivate 지정
    /// </summary>
    public void SetActivate(bool recursive, bool act)
    {
        if (act)
            _Activate(recursive);
        else
            _DeActivate(recursive);
    }

    void _Activate(bool recursive)
    {
        if (_rigidbody == null)
            return;

        // Cancels any running settle routine, so a reactivated piece is not slowed or put to sleep
        // early.
        StopAllCoroutines();
        // Detaching lets the piece move in world space; _DeActivate reattaches it to originParent.
        transform.parent = null;
        _rigidbody.isKinematic = false;
        _rigidbody.useGravity = true;
        _rigidbody.drag = 1;
        _rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        _rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        _rigidbody.WakeUp();

        if (tempCollider == null)
        {
            Collider[] tempcolliders = GetComponentsInChildren<Collider>(true);
            
            // A BoxCollider is added only when the hierarchy has no collider at all, inactive ones
            // included; otherwise tempCollider stays null and the existing colliders are used.
            if (tempcolliders.Length == 0)
            {
                tempCollider = gameObject.AddComponent<BoxCollider>();
            }
        }
        else
        {
            tempCollider.enabled = true;
        }
        PluginUtil.SetLayerRecursive(gameObject, physicsLayer);

        StartCoroutine(_OnActivate());

        if (recursive)
        {
            for (int i = 0; i < childs.Length; ++i)
            {
                childs[i].SetActivate(false, true);
            }
        }
    }

    /// <summary>
    /// Settles a flying piece: after 3 seconds drag goes from 1 to 20, and 2 seconds later the body
    /// sleeps, 5 seconds after activation.
    /// </summary>
    IEnumerator _OnActivate()
    {
        yield return new WaitForSeconds(3f);
        _rigidbody.drag = 20f;

        yield return new WaitForSeconds(2f);
        _rigidbody.Sleep();

        yield return null;
    }

    void _DeActivate(bool recursive)
    {
        if (_rigidbody == null)
            return;

        StopAllCoroutines();

        // The parent is restored first because the local values set next are relative to
        // originParent.
        transform.parent = originParent;

        _rigidbody.gameObject.transform.localPosition = initPos;
        _rigidbody.gameObject.transform.localRotation = initRot;
        _rigidbody.gameObject.transform.localScale = initScale;

        _rigidbody.isKinematic = true;
        _rigidbody.useGravity = false;
        if (tempCollider != null)
        {
            tempCollider.enabled = false;
        }
        PluginUtil.SetLayerRecursive(gameObject, originLayer);

        if (recursive)
        {
            for (int i = 0; i < childs.Length; ++i)
            {
                childs[i].SetActivate(false, false);
            }
        }
    }

    public void Expolsion(bool recursive, float explosionForce, Vector3 explosionPosition, float explosionRadius, Vector3 AddForce, float upwardsModifier = 1, ForceMode mode = ForceMode.Force)
    {
        if (_rigidbody == null)
            return;

        // Only this piece is activated here; children are handled by _ExplosionChilds when
        // recursive is set.
        _Activate(false);

        float power = Random.Range(forceRange.x, forceRange.y);
        // Only the explosion push is scaled by power; the extra AddForce vector is applied
        // unscaled as an impulse.
        _rigidbody.AddExplosionForce(explosionForce * power, explosionPosition, explosionRadius, upwardsModifier, mode);
        _rigidbody.AddForce(AddForce, ForceMode.Impulse);

        if (recursive)
        {
            _ExplosionChilds(explosionForce, explosionPosition, explosionRadius, AddForce, upwardsModifier, mode);
        }
    }

    void _ExplosionChilds(float explosionForce, Vector3 explosionPosition, float explosionRadius, Vector3 AddForce, float upwardsModifier = 1, ForceMode mode = ForceMode.Force)
    {
        ExplosionRigidBody[] childs = GetComponentsInChildren<ExplosionRigidBody>();

        for (int i = 0; i < childs.Length; ++i)
        {
            childs[i].Expolsion(false, explosionForce, explosionPosition, explosionRadius, AddForce, upwardsModifier, mode);
        }
    }

	public void Expolsion(bool recursive, Vector3 force, ForceMode mode = ForceMode.Force)
    {
        if (_rigidbody == null)
            return;

        _Activate(false);

        float power = Random.Range(forceRange.x, forceRange.y);
        _rigidbody.AddForce(force * power, mode);

        if (recursive)
        {
            _ExplosionChilds(true, force, mode);
        }
    }

    void _ExplosionChilds(bool recursive, Vector3 force, ForceMode mode = ForceMode.Force)
    {
        ExplosionRigidBody[] childs = GetComponentsInChildren<ExplosionRigidBody>();

        for (int i = 0; i < childs.Length; ++i)
        {
            childs[i].Expolsion(false, force, mode);
        }
    }
}
