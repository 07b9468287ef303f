using UnityEngine;

/// <summary>
/// Rotates the object around the pivot while it is dragged, then eases the spin down to a stop
/// after release.
/// </summary>
public class SwipeToRotateCs : MonoBehaviour
{
    public float rotationSpeed = 20f;
    // We'll use this to lerp to slow our rotation down, optional
    public float lerpSpeed = 1f;

    // Vars for calculations
    Vector3 speed;
    Vector3 avgSpeed;

    // For blocking rotations
    public bool blocked = true;

    // Let's us know if we are currenlty rotating the object
    // mouse button is held down or finger is touched down
    public bool rot = false;

    // Choose what rotation is applied to which axis
    public bool horizontal = true;
    public bool vertical = true;

    public Transform pivot;

    Vector3 originPos;
    Quaternion originRot;

    Rigidbody _rigidbody;

    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    void OnEnable()
    {
        // Set all start values
        avgSpeed = speed = Vector3.zero;
        originPos = transform.localPosition;
        originRot = transform.localRotation;
        if (_rigidbody == null)
        {
            // The drag events used here need a collider to hit; the kinematic body keeps physics
            // from moving the object.
            gameObject.AddComponent<Rigidbody>().isKinematic = true;
        }
    }

    void OnClick()
    {
    }

    /// <summary>
    /// A drag that starts while blocked never sets rot, even after UnBlock.
    /// </summary>
    void OnDragStart()
    {
        if (blocked) return;

        rot = true;
    }
    void OnDragEnd()
    {
        rot = false;
    }

    void Block()
    {
        blocked = true;
        avgSpeed = speed = Vector3.zero;
        rot = false;
        // Restores the position and rotation recorded at the last OnEnable.
        BackToOrigin();
    }

    void BackToOrigin()
    {
        transform.localPosition = originPos;
        transform.localRotation = originRot;
    }

    void UnBlock()
    {
        blocked = false;
    }

    void Update()
    {
        if (rot)
        {
            speed = new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
            // avgSpeed is smoothed but not used to rotate; only speed drives rotation.
            avgSpeed = Vector3.Lerp(avgSpeed, speed, Time.deltaTime * 5);
        }
        else
        {
            // With lerpSpeed 1 at 60 fps, about 1.7% of the remaining speed is lost each frame.
            float t = Time.deltaTime * lerpSpeed;
            speed = Vector3.Lerp(speed, Vector3.zero, t);
        }

        if(horizontal)
            transform.RotateAround(pivot.position, Vector3.up, speed.x * Time.deltaTime * rotationSpeed);

        // The vertical swipe turns the object around the world Z axis, not X.
        if(vertical)
            transform.RotateAround(pivot.position, Vector3.forward, speed.y * Time.deltaTime * rotationSpeed);
    }
}
