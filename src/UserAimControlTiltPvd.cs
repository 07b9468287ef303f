/*
 * Aims from device tilt on handhelds and from the mouse elsewhere, measuring input against a
 * stored pin offset. Update passes the raw input to Aim each frame. Aim subtracts the pin and
 * clamps to GetRotLimit, and UpdateRotation moves realAim toward aim at a capped speed. It then
 * slerps the local rotation toward a look direction built from realAim.
 */
using UnityEngine;
using MafiaDebug;
using MAFIA;

public class UserAimControlTiltPvd : UserAimControl
{
	public float aimDamping = 6f;

	/// <summary>
	/// The input value that maps to zero aim; mouse positions are scaled by 0.01 both here and in
	/// Aim.
	/// </summary>
	private Vector3 pin;

	public Vector3 realAim;

	[Range(0f, 7f)]
	public float tiltSensitivity = 1f;

    public Vector3 maxAimSpeed = Vector3.one * 10f;

    Vector3 aimVelocity = Vector3.zero;

	public float maxAcc = 1f;

	void Start()
	{
		ResetPin();
	}

	public override void ResetPin()
	{
		if( SystemInfo.deviceType == DeviceType.Handheld )
		{
			// Chosen so that input times tiltSensitivity minus pin equals the current aim, so
			// re-pinning causes no jump.
			pin = Input.acceleration * tiltSensitivity - aim;
		}
		else
		{
			pin = Input.mousePosition;
			pin *= 0.01f;
			pin -= aim;
		}
	}

	void UpdateRotation()
	{
        Vector3 diff = (aim - realAim) ;

        // From rest the change in velocity is capped at maxAcc, and while moving the target
        // velocity itself is capped, so realAim moves at most maxAcc times deltaTime per frame.
        // For example, a diff of 0.1 at deltaTime 0.02 asks for 5 per second; with maxAcc 1 it
        // moves 0.02.
        if (aimVelocity == Vector3.zero)
        {
            Vector3 targetVelocity = diff / Time.deltaTime;
            Vector3 vel = targetVelocity - aimVelocity;
            vel /= Time.deltaTime;
            if (vel.magnitude > maxAcc)
            {
                vel = vel.normalized * maxAcc;
            }
                         
            aimVelocity += vel;
        }
        else
        {
            Vector3 targetVelocity = diff / Time.deltaTime;

            if (targetVelocity.magnitude > maxAcc)
            {
                targetVelocity = targetVelocity.normalized * maxAcc;
            }

            aimVelocity = targetVelocity;
        }
        	
        realAim += aimVelocity * Time.deltaTime;

		// A z of 1 makes realAim's x and y act as offsets from a unit forward vector, the same
		// form Aim(Quaternion) rebuilds with tangents.
		Vector3 rot = new Vector3( realAim.x, -realAim.y, 1f );

		if( SystemInfo.deviceType != DeviceType.Handheld )
			rot.y = -rot.y;

		Quaternion qRot = Quaternion.LookRotation( rot );
		
		transform.localRotation = Quaternion.Slerp( transform.localRotation, qRot, Time.deltaTime * aimDamping );
	}

	public void Update()
	{
		if( SystemInfo.deviceType == DeviceType.Handheld )
			Aim( Input.acceleration );
		else
			Aim( Input.mousePosition );
	}

	public override void Aim( Vector3 pos )
	{
		// While loading, the pin is retaken on every call, so the current input maps to the
		// current aim and the aim holds still.
		if( Singleton.Singleton< GameManager >.Instance.curState == MAFIA.BattleState.Loading )
		{
			ResetPin();
		}

		if( SystemInfo.deviceType == DeviceType.Handheld )
		{
			aim.x = pos.x * tiltSensitivity - pin.x;
			aim.y = pos.y * tiltSensitivity - pin.y;
		}
		else
		{
			aim.x = pos.x * 0.01f - pin.x;
			aim.y = pos.y * 0.01f - pin.y;
		}

        Vector3 limit = GetRotLimit();
        Vector3 clampedAim = aim;
		clampedAim.x = Mathf.Clamp( aim.x, -limit.x, limit.x );
		clampedAim.y = Mathf.Clamp( aim.y, -limit.y, limit.y );
		clampedAim.z = Mathf.Clamp( aim.z, -limit.z, limit.z );

        // Re-pins when the raw aim overshoots the limits far enough, so later input moves from the
        // clamped aim. For example, with a limit of 1 and aim x of 1.5, the check compares 1.5
        // with 2.25 and resets.
        if (clampedAim.sqrMagnitude * 1.5f < aim.sqrMagnitude)
        {
            aim   = clampedAim;
			ResetPin();
        }

        aim = clampedAim;

		UpdateRotation();
	}

	public override void Aim( Quaternion aimLocalForward )
	{
		Quaternion new_rot = aimLocalForward;
		Vector3 new_rot_vector = new_rot.eulerAngles;

		transform.localRotation = aimLocalForward;
		
		if( new_rot_vector.x > 180 )		new_rot_vector.x -= 360;
		if( new_rot_vector.y > 180 )		new_rot_vector.y -= 360;
		
		// Converts the rotation back to tangent offsets, inverting the look direction (x, y, 1)
		// that UpdateRotation builds; for example, a yaw of 45 degrees gives x of 1.
		aim.x = Mathf.Tan( new_rot_vector.y * Mathf.Deg2Rad );
		aim.y = -Mathf.Tan( new_rot_vector.x * Mathf.Deg2Rad ) / Mathf.Cos( new_rot_vector.y * Mathf.Deg2Rad );
		// UpdateRotation negates y on a handheld device, so the pitch sign is flipped back there.
		if( SystemInfo.deviceType == DeviceType.Handheld )
			aim.y = -aim.y;
		aim.z = 0;

		// With realAim equal to aim, diff is zero, so UpdateRotation adds no velocity-driven
		// movement of realAim.
		realAim = aim;
		
		UpdateRotation();
	}
}
