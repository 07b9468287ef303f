/*
 * Applies a status effect's change to a shooter's timing ratios, such as sit and stand, swap,
 * reload and fire rate, while the effect runs. Create reads the value type from actionValue1 and
 * the stat from actionValue2. Start converts actionValue3, either flat or as a percentage of the
 * shooter's original ratio, adds it to the matching add_ field and records the delta. End
 * subtracts the recorded deltas.
 */
using UnityEngine;
using MAFIA;

public class mfSEAction_ChangeShooterStat : mfSEActionBase
{
	/// <summary>
	/// Shooter whose shooterAddStat bonuses are changed; when it is null, _SetData does nothing.
	/// </summary>
	public ShooterBase targetShooter;

	private ValueDataType valueType = ValueDataType.VALUE;
	private SHOOTER_STAT_TYPE targetShooterStat = SHOOTER_STAT_TYPE.SITSTANDTIME_SHOOTER;
	private float addShooterStat = 0.0f;

	private bool Changed = false;

	/// <summary>
	/// Create seeds these from actionValue3 and actionValue4, but Start overwrites them with
	/// converted deltas for each stat it handles, and End subtracts those.
	/// </summary>
	private float AddedShooterStat01 = 0.0f;
	private float AddedShooterStat02 = 0.0f;

	public static mfSEActionBase Create(mfStatusEffectBase se, sSEActionInfo data, ShooterBase shooter)
	{
		return new mfSEAction_ChangeShooterStat()
		{
			OwnerSE = se,
			targetShooter = shooter,
			data = data,
			valueType = (ValueDataType)data.actionValue1,
			targetShooterStat = (SHOOTER_STAT_TYPE)data.actionValue2,
			AddedShooterStat01 = data.actionValue3,
			AddedShooterStat02 = data.actionValue4
		};
	}

	private void _SetAddData_Start()
	{
		_SetData(false);
	}

	private void _SetAddData_End()
	{
		_SetData(true);
	}

	/// <summary>
	/// Example: an original ratio of 1.0 and a percent of 20 give 1.0 * 20 * 0.01 = 0.2.
	/// </summary>
	private float _ToAddValue(float originData, float percent)
	{
		return originData * percent * 0.01f;
	}

	private float _Conv(float originData, float value)
	{
		switch (valueType)
		{
			case ValueDataType.VALUE: return value;
			case ValueDataType.PERCENTAGE: return _ToAddValue(originData, value);
			default: return value;
		}
	}

	/// <summary>
	/// The amount is read from data.actionValue3 at apply time; Reset true subtracts the stored
	/// deltas instead.
	/// </summary>
	private void _SetData(bool Reset)
	{
		if (targetShooter == null)
		{
			return;
		}

		switch (targetShooterStat)
		{
			case SHOOTER_STAT_TYPE.SITSTANDTIME_SHOOTER:
				if (Reset == false)
				{
					// Sit and stand ratios share one amount but convert it against their own
					// original ratios, so in percentage mode they can get different deltas.
					AddedShooterStat01 = _Conv(targetShooter.shooterAddStat.OriginStat.SitTimeRatio, data.actionValue3);
					AddedShooterStat02 = _Conv(targetShooter.shooterAddStat.OriginStat.StandTimeRatio, data.actionValue3);
					targetShooter.shooterAddStat.add_SitTimeRatio += AddedShooterStat01;
					targetShooter.shooterAddStat.add_StandTimeRatio += AddedShooterStat02;
					Changed = true;
				}
				else
				{
					targetShooter.shooterAddStat.add_SitTimeRatio -= AddedShooterStat01;
					targetShooter.shooterAddStat.add_StandTimeRatio -= AddedShooterStat02;
					Changed = false;
				}
				break;
			case SHOOTER_STAT_TYPE.SWAPTIME_SHOOTER:
				if (Reset == false)
				{
					AddedShooterStat01 = _Conv(targetShooter.shooterAddStat.OriginStat.SwapTimeRatio, data.actionValue3);
					targetShooter.shooterAddStat.add_SwapTimeRatio += AddedShooterStat01;
					Changed = true;
				}
				else
				{
					targetShooter.shooterAddStat.add_SwapTimeRatio -= AddedShooterStat01;
					Changed = false;
				}
				break;
			case SHOOTER_STAT_TYPE.RELOADTIME_SHOOTER:
				if (Reset == false)
				{
					AddedShooterStat01 = _Conv(targetShooter.shooterAddStat.OriginStat.ReloadTimeRatio, data.actionValue3);
					targetShooter.shooterAddStat.add_ReloadTimeRatio += AddedShooterStat01;
					Changed = true;
				}
				else
				{
					targetShooter.shooterAddStat.add_ReloadTimeRatio -= AddedShooterStat01;
					Changed = false;
				}
				break;
			case SHOOTER_STAT_TYPE.FIRERATE_SHOOTER:
				if (Reset == false)
				{
					AddedShooterStat01 = _Conv(targetShooter.shooterAddStat.OriginStat.FirerateTimeRatio, data.actionValue3);
					targetShooter.shooterAddStat.add_FirerateTimeRatio += AddedShooterStat01;
					Changed = true;
				}
				else
				{
					targetShooter.shooterAddStat.add_FirerateTimeRatio -= AddedShooterStat01;
					Changed = false;
				}
				// After either apply or reverse, the selected gun's trigger recomputes its fire
				// timing from the changed ratio.
				targetShooter.gunManager.selectedGun.gunTriggerController.ReFirerateTime();
				break;
			default:
				break;
		}
	}

	private void _SetAddData_Update()
	{
	}

	public override void Start()
	{
		base.Start();
		_SetAddData_Start();
	}

	public override void Update(float dt)
	{
		base.Update(dt);
		_SetAddData_Update();
	}

	public override void End()
	{
		base.End();
		_SetAddData_End();
	}
}
