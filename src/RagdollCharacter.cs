/*
 * Switches a character between an animated state and a physics ragdoll. Awake collects the child
 * rigidbodies and joints and starts the character in the animated state. Activating turns off the
 * Animator, detaches the character from its parent and makes the bodies physical. A coroutine then
 * damps the bodies and puts them to sleep after a delay. Deactivating reverses this and re-enables
 * the Animator one physics step later. Expolsion activates the ragdoll and pushes every body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MAFIA;

public class RagdollCharacter : MonoBehaviour
{
    public Transform pelvis;
    public Animator myAnimator;

    public Rigidbody[] rigidbodys;
    public CharacterJoint[] characterJoints;
    
    int originLayer;
    /// <summary>
    /// Layer index for "PhysicsObject"; the whole hierarchy moves to it while the ragdoll is active
    /// and back to originLayer afterwards.
    /// </summary>
    int physicsLayer;

    Vector3 initPelvisPos;

    Transform originParent;

    /// <summary>
    /// Filled on the first _EnableTriggerColliders call and reused after that, so colliders added
    /// later are not affected by that method.
    /// </summary>
    Collider[] originCol;

    /// <summary>
    /// When false, the ragdoll keeps drag 1 and stays awake instead of being damped and put to
    /// sleep by _OnActivate.
    /// </summary>
    public bool endDrag = true;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();

        rigidbodys = GetComponentsInChildren<Rigidbody>();
        characterJoints = GetComponentsInChildren<CharacterJoint>();

        originLayer = gameObject.layer;
        physicsLayer = LayerMask.NameToLayer("PhysicsObject");

        if (pelvis != null)
        {
            initPelvisPos = pelvis.localPosition; 
        }

        originParent = transform.parent;
        // Makes the character start animated, with kinematic bodies and trigger colliders.
        _DeActivate();
    }

    public void SetActivateRagdoll(bool act)
    {
        if(act)
        {
            _Activate();
        }
        else
        {
            _DeActivate();
        }
    }

    void _Activate()
    {
        // Cancels a pending _OnDeActivate so it cannot turn the Animator back on under the
        // ragdoll, and also cancels any earlier settle timer.
        StopAllCoroutines();
        if(myAnimator != null)
        {
            myAnimator.enabled = false;
        }

        var parentCol = GetComponentsInChildren<Collider>();
        foreach(var each in parentCol)
        {
            each.isTrigger = false;
        }

        // The parent is only recorded when there is one, so activating twice in a row still leaves
        // the first parent as the one restored.
        if (transform.parent != null)
            originParent = transform.parent;
        // Detaching lets the ragdoll fall in world space, without being moved by whatever it was
        // attached to.
        transform.parent = null;

        for (int i = 0;i<rigidbodys.Length;i++)
        {
            rigidbodys[i].isKinematic = false;
            rigidbodys[i].useGravity = true;
            rigidbodys[i].drag = 1;
            rigidbodys[i].interpolation = RigidbodyInterpolation.Interpolate;
            rigidbodys[i].collisionDetectionMode = CollisionDetectionMode.Continuous;
            rigidbodys[i].WakeUp();
        }

        for(int i = 0;i<characterJoints.Length;i++)
        {
            characterJoints[i].projectionDistance = 0;
            characterJoints[i].enableProjection = true;
            characterJoints[i].enableCollision = true;
        }

        PluginUtil.SetLayerRecursive(this.gameObject, physicsLayer);

        StartCoroutine(_OnActivate());
    }

    /// <summary>
    /// After 5 seconds the drag rises from 1 to 20 to slow the bodies; 2 seconds later
    /// interpolation is turned off and the bodies are put to sleep.
    /// </summary>
    IEnumerator _OnActivate()
    {
        yield return new WaitForSeconds(5);
        if (endDrag)
        {
            for (int i = 0; i < rigidbodys.Length; i++)
            {
                rigidbodys[i].drag = 20;
            }
        }

        yield return new WaitForSeconds(2);
        if (endDrag)
        {
            for (int i = 0; i < rigidbodys.Length; i++)
            {
                rigidbodys[i].interpolation = RigidbodyInterpolation.None;
                rigidbodys[i].Sleep();
            }
        }

        yield return null;
    }

    /// <summary>
    /// Restores the animated state. Colliders go back to triggers, and the object returns to the
    /// parent it had before the ragdoll went active.
    /// </summary>
    void _DeActivate()
    {
        _EnableTriggerColliders(true);
        
        // Stops the settle timer so it cannot change drag or sleep bodies after the character is
        // animated again.
        StopAllCoroutines();
        transform.parent = originParent;

        for (int i = 0; i < rigidbodys.Length; i++)
        {
            rigidbodys[i].isKinematic = true;
            rigidbodys[i].useGravity = false;
            rigidbodys[i].Sleep();
        }

        for (int i = 0; i < characterJoints.Length; i++)
        {
            characterJoints[i].enableProjection = false;
            characterJoints[i].enableCollision = false;
        }

        if (pelvis != null)
        {
            // The pelvis is moved to its parent's origin (Vector3.zero), not to the position
            // stored in initPelvisPos.
            pelvis.transform.localPosition = Vector3.zero;
        }

        PluginUtil.SetLayerRecursive(this.gameObject, originLayer);

        // The Animator is only re-enabled after the next fixed update, once the bodies are
        // kinematic.
        StartCoroutine(_OnDeActivate());
    }

    IEnumerator _OnDeActivate()
    {
        yield return new WaitForFixedUpdate();
        if (myAnimator != null)
        {
            myAnimator.enabled = true;
        }
    }

    /// <summary>
    /// Colliders are made solid before activation, then each body gets the explosion force plus
    /// addForce as an instant velocity change, ignoring mass.
    /// </summary>
    public void Expolsion(float explosionForce, Vector3 explosionPosition, float explosionRadius, Vector3 addForce, float upwardsModifier = 0.0F, ForceMode mode = ForceMode.Force)
    {
        _EnableTriggerColliders(false);

        _Activate();
        for (int i = 0; i < rigidbodys.Length; i++)
        {
            rigidbodys[i].AddExplosionForce (explosionForce, explosionPosition, explosionRadius, upwardsModifier, mode);
            rigidbodys[i].AddForce(addForce, ForceMode.VelocityChange);
        }
    }

    void _EnableTriggerColliders(bool trigger)
    {
        if(originCol == null)
        {
            originCol = GetComponentsInChildren<Collider>();
        }

        foreach (var each in originCol)
        {
            each.isTrigger = trigger;
        }
    }
}
