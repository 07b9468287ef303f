/*
 * Status-effect action that adds bonuses to a car's stats on Start and subtracts the stored
 * amounts on End. Create decodes actionValue1 and actionValue2 into the value type and the car
 * stat, and seeds the amounts from actionValue3 and actionValue4. The handled cases recompute
 * those amounts on Start.
 */
using UnityEngine;
using MAFIA;

public class mfSEAction_ChangeCarStat : mfSEActionBase
{
	public MafiaCar targetCar;
	ValueDataType valueType;
	CAR_STAT_TYPE targetGunStat;

	public static mfSEActionBase Create(mfStatusEffectBase se, sSEActionInfo data, MafiaCar car)
	{
		return new mfSEAction_ChangeCarStat()
		{
			OwnerSE = se,
			targetCar = car,
			data = data,
			valueType = (ValueDataType)data.actionValue1,
			targetGunStat = (CAR_STAT_TYPE)data.actionValue2,
			AddedCarStat01 = data.actionValue3,
			AddedCarStat02 = data.actionValue4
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

	bool Changed = false;
	private float _ToAddValue(float originData, float percent)
	{
		return originData * percent * 0.01f;
	}

	float _Conv(float originData, float value)
	{
		switch (valueType)
		{
			case ValueDataType.VALUE:
				return value;
			case ValueDataType.PERCENTAGE:
				return _ToAddValue(originData, value);
		}
		return value;
	}

	float AddedCarStat01;
	float AddedCarStat02;
	void _SetData(bool Reset)
	{
		if (targetCar == null)
			return;

		switch (targetGunStat)
		{
			case CAR_STAT_TYPE.MOBILITY_CAR:
				if (!Reset)
				{
					// When the value is a percentage, the mobility bonus is relative to the car's
					// original mobility: 80 mobility with 25 gives 20.
					AddedCarStat01 = _Conv(targetCar.carStat.OriginCarStat.mobility, data.actionValue3);
					targetCar.carStat.add_mobility += AddedCarStat01;
					Changed = true;
				}
				else
				{
					targetCar.carStat.add_mobility -= AddedCarStat01;
					Changed = false;
				}
				break;
			case CAR_STAT_TYPE.REDUCE_MOBILITY_RATIO_DAMAGE01:
				if (!Reset)
				{
					// With base 1.0, a percentage becomes a fraction, so 50 adds 0.5 to the ratio,
					// while a plain value is added as it is.
					AddedCarStat01 = _Conv(1.0f, data.actionValue3);
					targetCar.carStat.optionStat.carDamage1MobilityReduleRatio += AddedCarStat01;
					Changed = true;
				}
				else
				{
					targetCar.carStat.optionStat.carDamage1MobilityReduleRatio -= AddedCarStat01;
					Changed = false;
				}
				break;
			case CAR_STAT_TYPE.WAITTIME_CAR:
				if (!Reset)
				{
					// Minimum and maximum wait times take separate amounts from actionValue3 and
					// actionValue4, and both are removed again on End.
					AddedCarStat01 = _Conv(1.0f, data.actionValue3);
					AddedCarStat02 = _Conv(1.0f, data.actionValue4);
					targetCar.carStat.add_WaitTimeMin += AddedCarStat01;
					targetCar.carStat.add_WaitTimeMax += AddedCarStat02;
					Changed = true;
				}
				else
				{
					targetCar.carStat.add_WaitTimeMin -= AddedCarStat01;
					targetCar.carStat.add_WaitTimeMax -= AddedCarStat02;
					Changed = false;
				}
				break;
			// Armor is accepted but leaves the car unchanged.
			case CAR_STAT_TYPE.ARMOR_CAR:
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
