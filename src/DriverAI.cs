using UnityEngine;

/// <summary>
/// AI of a driver: it aims with the main shooter's target (DriverAISensor) and fires its gun in
/// bursts timed by the gun's AI data.
/// </summary>
public class DriverAI : ShooterBaseAI
{
	[HideInInspector]
	public ShooterBaseAIPersonalData driverAIPersonalData;

	public override void Init()
	{
		if (sensor == null) {
			sensor = new DriverAISensor(this);
		}

		base.Init();

		driverAIPersonalData = shooterBaseAIPersonalData;
	}

	public override void ResetGunAIData(GunBase gun)
	{
		cGunAIInfo info = gun.gunInfo.gunAI;
		if (info == null || driverAIPersonalData == null) {
			return;
		}

		driverAIPersonalData.fireTermSecMin = info.FireTermSecMin;
		driverAIPersonalData.fireTermSecMax = info.FireTermSecMax;
		driverAIPersonalData.fireSequentialMin = info.FireSequentialMin;
		driverAIPersonalData.fireSequentialMax = info.FireSequentialMax;
	}
}
