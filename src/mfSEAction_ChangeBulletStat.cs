/*
 * Status-effect action that raises a gun's critical multiplier bonus on Start and removes the same
 * amount on End. Create decodes actionValue1 to actionValue3 of the effect data into the value
 * type, the stat type and the amount.
 */
using UnityEngine;
using MAFIA;

public class mfSEAction_ChangeBulletStat : mfSEActionBase
{
	public BulletGun targetGun;
	public ValueDataType valueType;
	public BULLET_STAT_TYPE bulletStatType;
	float addGunStat;

	public static mfSEActionBase Create(mfStatusEffectBase se, sSEActionInfo data, GunBase gun)
	{
		return new mfSEAction_ChangeBulletStat()
		{
			OwnerSE = se,
			data = data,
			valueType = (ValueDataType)data.actionValue1,
			bulletStatType = (BULLET_STAT_TYPE)data.actionValue2,
			targetGun = gun as BulletGun,
			addGunStat = (float)data.actionValue3
		};
	}

	bool Changed = false;

	private float _ToAddValue(float originData, float percent)
	{
		// Percent of the original stat: for example, criMultiplier 150 with value 20 gives 30.
		return originData * percent * 0.01f;
	}

	private float _Conv(float originData, float value)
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

	float AddedGunStat01;
	float AddedGunStat02;
	void _SetData(bool Reset)
	{
		if (targetGun == null)
			return;

		switch (bulletStatType)
		{
			// Only the power-bullet case changes the gun; the other stat types do nothing.
			case BULLET_STAT_TYPE.DAMAGE_ALL:
				break;
			case BULLET_STAT_TYPE.DAMAGE_MAGAZIN_INDEX:
				break;
			case BULLET_STAT_TYPE.DAMAGE_POWERBULLET:
				// 타겟 건은 정해졌다. 원래 공격력 수치vs 변경 

				if (!Reset)
				{
					// The amount is stored truncated to an integer, so End subtracts exactly what
					// was added; End must follow Start for the bonus to cancel out.
					AddedGunStat01 = (int)_Conv(targetGun.gunData.OriginGunStat.criMultiplier, addGunStat);
					targetGun.gunData.add_criMultiplier += (int)AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_criMultiplier -= (int)AddedGunStat01;
					Changed = false;
				}
				break;
		}
	}

	private void _SetAddData_Start()
	{
		_SetData(false);
	}

	private void _SetAddData_End()
	{
		_SetData(true);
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
