using UnityEngine;

/// <summary>
/// A shooter seated on a car. Its avatar turns with lookAtTransform toward where its user looks.
/// </summary>
public class Shooter : ShooterBase
{
	public Transform lookAtTransform;
	public cShooterInfo shooterInfo;

	public void SetInfo(cShooterInfo info)
	{
		shooterInfo = info;
		SetInfo(info.shooterBaseInfo);
	}

	public override void ChangeAvatar(GameObject avatar)
	{
		base.ChangeAvatar(avatar);
		lookAtTransform = (avatar != null) ? avatar.transform : null;
	}
}
