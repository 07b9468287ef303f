/*
 * Turns a pad input position into a clamped local rotation and keeps the inherited aim vector
 * matched to it; it can also set both from a given rotation.
 */
using UnityEngine;

public class UserAimControlPad : UserAimControl
{
	public float acc = 1f;
	static float magic_height_rate = 0.7f;

	public override void Aim( Vector3 pos )
	{
		if( Singleton.Singleton< BattleTestOptionManager >.Instance.stopAim )
			return;

		float x = pos.x;
		// Vertical input is taken relative to the current pitch and scaled by 0.7. For example,
		// pos.y 10 with aim.y 4 gives y 4.2 and a pitch of -(4+4.2) = -8.2 degrees.
		float y = pos.y - aim.y;
        y *= magic_height_rate;

		Vector3 rot = new Vector3( -( aim.y + y), x, 1 );

        Vector3 limit = GetRotLimit();
		rot.x = Mathf.Clamp( rot.x, -limit.x, limit.x );
		rot.y = Mathf.Clamp( rot.y, -limit.y, limit.y );
		rot.z = Mathf.Clamp( rot.z, -limit.z, limit.z );
		MafiaDebug.Debug.Log( string.Format( " {0} / {1} ", pos.x, pos.y ) );

        Quaternion qRot = new Quaternion();
        qRot.eulerAngles = rot;

		transform.localRotation = qRot;
		
		aim.x = rot.y;
		aim.y = -rot.x;
		aim.z = 0;
	}

	public override void Aim( Quaternion aimLocalForward )
	{
		Vector3 rot = aimLocalForward.eulerAngles;
		rot.z = 0;
		transform.localRotation = Quaternion.Euler( rot );
		
		// eulerAngles gives 0 to 360, so values above 180 are shifted to signed angles that match
		// the aim convention above; for example, 350 becomes -10.
		if( rot.x > 180 )		rot.x -= 360;
		if( rot.y > 180 )		rot.y -= 360;
		
		aim.x = rot.y;
		aim.y = -rot.x;
	}
}
