/*
 * Applies a status effect's change to one gun stat while the effect runs, and removes it when the
 * effect ends. Create reads the action data: actionValue1 says whether the amount is flat or a
 * percentage of the gun's original stat, actionValue2 picks the stat, and actionValue3 is the
 * amount. Start converts the amount, adds it to the gun's add_ field and records it in
 * AddedGunStat01 (and AddedGunStat02 for cover time). End subtracts the recorded values, so it
 * removes exactly what was added even if the original stat has changed. For the bullet-count
 * reload stat, Update instead adds or removes the bonus each frame from the magazine count, and
 * Changed tracks whether it is applied.
 */
using UnityEngine;
using MAFIA;

public class mfSEAction_ChangeGunStat : mfSEActionBase
{
	/// <summary>
	/// Gun whose add_ bonus fields are adjusted; when it is null, _SetData returns at once and
	/// nothing is applied or removed.
	/// </summary>
	public BulletGun targetGun;

	private ValueDataType valueType = ValueDataType.VALUE;
	private GUN_STAT_TYPE targetGunStat = GUN_STAT_TYPE.STABILITY;
	/// <summary>
	/// Amount from actionValue3; in percentage mode it is a percent of the chosen original stat,
	/// not a final value.
	/// </summary>
	private float addGunStat = 0.0f;

	/// <summary>
	/// True while the bonus is applied. The bullet-count reload stat reads it so Update and End
	/// never add or remove the bonus twice.
	/// </summary>
	private bool Changed = false;

	/// <summary>
	/// Deltas recorded at apply time so reversal subtracts the same numbers; only the cover-time
	/// stat uses AddedGunStat02, for its stand-time part.
	/// </summary>
	private float AddedGunStat01 = 0.0f;
	private float AddedGunStat02 = 0.0f;

	/// <summary>
	/// Casts the raw float action values to the enums and keeps data, because Update later reads
	/// actionValue4 from it.
	/// </summary>
	public static mfSEActionBase Create(mfStatusEffectBase se, sSEActionInfo data, BulletGun gun)
	{
		return new mfSEAction_ChangeGunStat()
		{
			OwnerSE = se,
			targetGun = gun,
			data = data,
			valueType = (ValueDataType)data.actionValue1,
			targetGunStat = (GUN_STAT_TYPE)data.actionValue2,
			addGunStat = data.actionValue3,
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
	/// Example: an original stat of 200 and a percent of 15 give 200 * 15 * 0.01 = 30.
	/// </summary>
	private float _ToAddValue(float originData, float percent)
	{
		return originData * percent * 0.01f;
	}

	/// <summary>
	/// Any value type other than PERCENTAGE is treated as a flat amount.
	/// </summary>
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
	/// With Reset false it computes and adds a delta; with Reset true it subtracts the stored delta
	/// rather than recomputing it from the current original stat.
	/// </summary>
	private void _SetData(bool Reset)
	{
		if (targetGun == null)
		{
			return;
		}

		switch(targetGunStat)
        {
            case GUN_STAT_TYPE.STABILITY:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.decrement, addGunStat);
					targetGun.gunData.add_decrement += AddedGunStat01;
					// Recoil is recalculated after each stability, recoil-radius or rotation
					// change so the recoil system uses the new totals.
					targetGun.recoil.UpdateRecoil();
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_decrement -= AddedGunStat01;
					targetGun.recoil.UpdateRecoil();
					Changed = false;
				}
                break;
            case GUN_STAT_TYPE.MAXRECOILRADIUS:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.maxRecoilRadius, addGunStat);
					targetGun.gunData.add_maxRecoilRadius += AddedGunStat01;
					targetGun.recoil.UpdateRecoil();
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_maxRecoilRadius -= AddedGunStat01;
					targetGun.recoil.UpdateRecoil();
					Changed = false;
				}
                break;
            case GUN_STAT_TYPE.ROTATION_X:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.rotationX, addGunStat);
					targetGun.gunData.add_rotationX += AddedGunStat01;
					targetGun.recoil.UpdateRecoil();
					// Camera recoil is refreshed only when the gun's owner is the controlled
					// player.
					if (targetGun.Owner.player.playerInfo.playerData.controlledTarget == true)
						targetGun.recoil.UpdateCarmeraRecoil(targetGun);
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_rotationX -= AddedGunStat01;
					targetGun.recoil.UpdateRecoil();
					if (targetGun.Owner.player.playerInfo.playerData.controlledTarget == true)
						targetGun.recoil.UpdateCarmeraRecoil(targetGun);
					Changed = false;
				}
				break;
            case GUN_STAT_TYPE.FIRERATE:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.fireRate, addGunStat);
					// A zero delta leaves add_fireRate untouched, both when applying and when
					// reversing.
					if (AddedGunStat01 != 0.0f)
						targetGun.gunData.add_fireRate += AddedGunStat01;
					Changed = true;
				}
				else
				{
					if (AddedGunStat01 != 0.0f)
						targetGun.gunData.add_fireRate -= AddedGunStat01;
					Changed = false;
				}
				// If the trigger is held, its timer is restarted so the new fire rate takes effect
				// at once rather than after the current interval; this runs on both apply and
				// reverse.
				if (targetGun.gunTriggerController.gunTriggerState == GUN_TRIGGER_STATE.TRIGGER)
				{
					targetGun.gunTriggerController.ResetTimer();
				}
				break;
            case GUN_STAT_TYPE.COVERTIME:
				if (Reset == false)
				{
					// One amount drives both hide and stand times, each converted against its own
					// original. For example, 10 percent with sitTime 2 and standTime 1 adds 0.2
					// and 0.1.
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.sitTime, addGunStat);
					targetGun.gunData.add_secondsToHide += AddedGunStat01;
					AddedGunStat02 = _Conv(targetGun.gunData.OriginGunStat.standTime, addGunStat);
					targetGun.gunData.add_secondsToStand += AddedGunStat02;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_secondsToHide -= AddedGunStat01;
					targetGun.gunData.add_secondsToStand -= AddedGunStat02;
					Changed = false;
				}
				break;
            case GUN_STAT_TYPE.RELOADTIME:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.reloadRatio, addGunStat);
					targetGun.gunData.add_reloadRatio += AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_reloadRatio -= AddedGunStat01;
					Changed = false;
				}
				break;
            case GUN_STAT_TYPE.DAMAGE_ALL:
                break;
            case GUN_STAT_TYPE.DAMAGE_SHOOTER:
                break;
            case GUN_STAT_TYPE.DAMAGE_DRIVER:
                break;
            case GUN_STAT_TYPE.DAMAGE_CAR:
                break;
            case GUN_STAT_TYPE.USAGE_BULLET_COUNT:
				if (Reset == false)
				{
					// The converted value is truncated to an int before it is stored, so 50
					// percent of 3 bullets gives 1.5, which becomes 1.
					AddedGunStat01 = (int)_Conv(targetGun.gunData.OriginGunStat.bulletCountAtOnce, addGunStat);
					targetGun.gunData.add_bulletCountAtOnce += (int)AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_bulletCountAtOnce -= (int)AddedGunStat01;
					Changed = false;
				}
                break;
            case GUN_STAT_TYPE.MULTIPLIER_ENGINE:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.engineMultiplier, addGunStat);
					targetGun.gunData.add_engineMultiplier += AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_engineMultiplier -= AddedGunStat01;
					Changed = false;
				}
                break;
            case GUN_STAT_TYPE.MULTIPLIER_HEAD:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.headMultiplier, addGunStat);
					targetGun.gunData.add_headMultiplier += AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_headMultiplier -= AddedGunStat01;
					Changed = false;
				}
				break;
			case GUN_STAT_TYPE.INFINITE_MAGAZINE:
			    if (Reset == false)
			    {
					// Truncated to int the same way as the bullet count.
					AddedGunStat01 = (int)_Conv(targetGun.gunData.OriginGunStat.infiniteMagazine, addGunStat);
					targetGun.gunData.add_infiniteMagazine += (int)AddedGunStat01;
					Changed = true;
			    }
			    else
			    {
					targetGun.gunData.add_infiniteMagazine -= (int)AddedGunStat01;
					Changed = false;
			    }
				break;
            case GUN_STAT_TYPE.MAX_SPREAD_RADIOUS:
                if (Reset == false)
                {
                    AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.maxSpreadRadius, addGunStat);
                    targetGun.gunData.add_maxSpreadRadius += AddedGunStat01;
                    Changed = true;
                }
                else
                {
                    targetGun.gunData.add_maxSpreadRadius -= AddedGunStat01;
                    Changed = false;
                }
                break;
            case GUN_STAT_TYPE.CRI_BULLET_ODDS:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.CriBulletOdds, addGunStat);
					targetGun.gunData.add_criBulletOdds += AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_criBulletOdds -= AddedGunStat01;
					Changed = false;
				}
				break;
            case GUN_STAT_TYPE.PIERCING:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.piercing, addGunStat);
					targetGun.gunData.add_piercing += AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_piercing -= AddedGunStat01;
					Changed = false;
				}
				break;
            case GUN_STAT_TYPE.MULTIPLIER_CRI:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.criMultiplier, addGunStat);
					targetGun.gunData.add_criMultiplier += AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_criMultiplier -= AddedGunStat01;
					Changed = false;
				}
				break;
            case GUN_STAT_TYPE.CRI_ODDS:
				if (Reset == false)
				{
					AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.criOdds, addGunStat);
					targetGun.gunData.add_criOdds += AddedGunStat01;
					Changed = true;
				}
				else
				{
					targetGun.gunData.add_criOdds -= AddedGunStat01;
					Changed = false;
				}
				break;
            case GUN_STAT_TYPE.RELOADTIME_CHECK_BULLETCOUNT:
				// Start adds nothing for this stat, because Update applies it; End removes the
				// bonus only if Update had applied it.
				if (Reset == true && Changed == true)
				{
					targetGun.gunData.add_reloadRatio -= AddedGunStat01;
					Changed = false;
				}
				break;
            default:
                break;
        }
	}

	/// <summary>
	/// Runs every frame, and only the bullet-count reload stat uses it.
	/// </summary>
	private void _SetAddData_Update()
	{
		if (targetGunStat == GUN_STAT_TYPE.RELOADTIME_CHECK_BULLETCOUNT)
		{
			// The bonus holds while the magazine count is at or below actionValue4, cast to int.
			// For example, with a threshold of 5, a count of 5 applies it and reloading to 6
			// removes it.
			bool currentCheck = targetGun.magazine.GetCurMagazineSize() <= (int)data.actionValue4;

			if (currentCheck == true && Changed == false)
			{
				// Recomputed on each apply, so a percentage follows the original reload ratio at
				// that moment.
				AddedGunStat01 = _Conv(targetGun.gunData.OriginGunStat.reloadRatio, addGunStat);
				targetGun.gunData.add_reloadRatio += AddedGunStat01;
				Changed = true;
			}

			if (currentCheck == false && Changed == true)
			{
				targetGun.gunData.add_reloadRatio -= AddedGunStat01;
				Changed = false;
			}
		}
	}

	/// <summary>
	/// Base Start runs before the stat is applied.
	/// </summary>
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

	/// <summary>
	/// Base End runs first, and then the recorded deltas are subtracted.
	/// </summary>
	public override void End()
	{
		base.End();
		_SetAddData_End();
	}
}
