using UnityEngine;

/// <summary>
/// The driver of a car. It steers with the car's front wheels and shoots only while its driver
/// skill runs.
/// </summary>
public class Driver : ShooterBase
{
	public MafiaDriverAnimator driverAnimator
	{
		get { return mafiaAnimator as MafiaDriverAnimator; }
	}

	public void SetInfo(cDriverInfo info)
	{
		SetInfo(info.shooterBaseInfo);
	}

	public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType()
	{
		return MAFIA.BATTLE_OBJECT_TYPE.DRIVER;
	}

	/// <summary>
	/// Turns the driver's hands with the wheels: full lock either way gives -1 or 1.
	/// </summary>
	public void SetWheelAngle(float tireAngle, float maxWheelAngle)
	{
		if (driverAnimator == null || driverAnimator.animator == null || maxWheelAngle == 0f)
		{
			return;
		}

		driverAnimator.SetHandleTurnRatio(Mathf.Clamp(tireAngle / maxWheelAngle, -1f, 1f));
	}
}
