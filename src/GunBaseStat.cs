/*
 * Keeps three sets of gun stats and recomputes the live set whenever a bonus changes. InitData
 * must run first: it takes the given stats as NowGunStat, keeps a Clone of them as the base in
 * OriginGunStat and starts an empty bonus set in AddGunStat. Each add_ property reads its bonus
 * from AddGunStat. Its setter replaces that bonus and writes base plus bonus into the matching
 * field of NowGunStat. Because the bonus is replaced rather than added to, stacking is up to the
 * caller, for example add_damage += 5.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class GunBaseStat
{
    /// <summary>
    /// Live values used by the rest of the game. After a setter runs, its field equals the
    /// OriginGunStat field plus the AddGunStat field, except gunHandType, which is taken from the
    /// bonus alone.
    /// </summary>
    public cGunStat NowGunStat;
    /// <summary>
    /// Base values from Clone. This class only reads them after InitData, so setting a bonus back
    /// to zero brings the live field back to this base.
    /// </summary>
    public cGunStat OriginGunStat;
    /// <summary>
    /// Current bonus per stat; each add_ getter returns the value stored here, not the live total.
    /// </summary>
    private cGunStat AddGunStat;
    public GunBaseStat()
    {
    }

    /// <summary>
    /// Must be called before any add_ property is used, because the setters read all three fields.
    /// Calling it again starts a fresh bonus set, so earlier bonuses are no longer held here.
    /// </summary>
    public void InitData(cGunStat originData)
    {
        NowGunStat = originData;
        // The base is cloned before any setter runs, so it holds the values as given, not values
        // already changed by bonuses.
        OriginGunStat = originData.Clone();
        AddGunStat = new cGunStat();
        AddGunStat.ClearGunStat();
    }
    /// <summary>
    /// 관통.
    /// </summary>
    public float add_piercing
    {
        get
        {
            return AddGunStat.piercing;
        }

        // Every setter below follows this pattern: store the new bonus, then rebuild that one live
        // field from base and bonus, leaving all other live fields untouched.
        set
        {
            this.AddGunStat.piercing = value;
            this.NowGunStat.piercing = this.OriginGunStat.piercing + this.AddGunStat.piercing;
        }
    }

    /// <summary>
    /// 치명타 증가텀
    /// </summary>
    public float add_criMultiplier
    {
        get
        {
            return AddGunStat.criMultiplier;
        }

        set
        {
            AddGunStat.criMultiplier = value;
            // The sum is cast to ObscuredFloat, the CodeStage anti-cheat type, before it is
            // stored; criOdds, engineMultiplier and headMultiplier do the same.
            NowGunStat.criMultiplier = (ObscuredFloat)(this.OriginGunStat.criMultiplier + this.AddGunStat.criMultiplier);
        }
    }

    /// <summary>
    /// 치명타 확률
    /// </summary>
    public float add_criOdds
    {
        get
        {
            return AddGunStat.criOdds;
        }

        set
        {
            AddGunStat.criOdds = value;
            NowGunStat.criOdds = (ObscuredFloat)(this.OriginGunStat.criOdds + this.AddGunStat.criOdds);
        }
    }

    /// <summary>
    /// 엔진 데미지 증가텀
    /// </summary>
    public float add_engineMultiplier
    {
        get
        {
            return AddGunStat.engineMultiplier;
        }

        set
        {
            AddGunStat.engineMultiplier = value;
            NowGunStat.engineMultiplier = (ObscuredFloat)(this.OriginGunStat.engineMultiplier + this.AddGunStat.engineMultiplier);
        }
    }

    /// <summary>
    /// 헤드 데미지 증가텀
    /// </summary>
    public float add_headMultiplier
    {
        get
        {
            return AddGunStat.headMultiplier;
        }

        set
        {
            AddGunStat.headMultiplier = value;
            NowGunStat.headMultiplier = (ObscuredFloat)(this.OriginGunStat.headMultiplier + this.AddGunStat.headMultiplier);
        }
    }

    /// <summary>
    /// 무한 재장전.
    /// </summary>
    public int add_infiniteMagazine
    {
        get
        {
            return AddGunStat.infiniteMagazine;
        }

        set
        {
            // Integer sum: with a base of 0, setting 1 gives a live value of 1, and setting 0
            // gives 0 again.
            AddGunStat.infiniteMagazine = value;
            NowGunStat.infiniteMagazine = this.OriginGunStat.infiniteMagazine + this.AddGunStat.infiniteMagazine;
        }
    }
    public float add_accuracy
    {
        get
        {
            return AddGunStat.accuracy;
        }

        set
        {
            AddGunStat.accuracy = value;
            NowGunStat.accuracy = this.OriginGunStat.accuracy + this.AddGunStat.accuracy;
        }
    }
    /// <summary>
    /// 크리티컬 수학 확률 증가.
    /// </summary>
    public float add_criBulletOdds
    {
        get
        {
            // The backing field is spelled CriBulletOdds, with a capital C, on both AddGunStat and
            // NowGunStat.
            return AddGunStat.CriBulletOdds;
        }

        set
        {
            AddGunStat.CriBulletOdds = value;
            NowGunStat.CriBulletOdds = this.OriginGunStat.CriBulletOdds + this.AddGunStat.CriBulletOdds;
        }
    }

    public float add_cameraFollowingRatio
    {
        get
        {
            return AddGunStat.cameraFollowingRatio;
        }

        set
        {
            AddGunStat.cameraFollowingRatio = value;
            NowGunStat.cameraFollowingRatio = this.OriginGunStat.cameraFollowingRatio + this.AddGunStat.cameraFollowingRatio;
        }
    }

    /// <summary>
    /// 공격력.
    /// </summary>
    public float add_damage
    {
        get
        {
            return AddGunStat.damage;
        }

        set
        {
            AddGunStat.damage = value;
            // Worked case: with base damage 100, add_damage = 20 gives 120. A later add_damage = 5
            // gives 105, not 125, since the 20 is replaced.
            NowGunStat.damage = this.OriginGunStat.damage + this.AddGunStat.damage;
        }
    }

    /// <summary>
    /// 총 한발 데미지.
    /// </summary>
    public float add_damageOneBullet
    {
        get
        {
            return AddGunStat.damageOneBullet;
        }

        set
        {
            AddGunStat.damageOneBullet = value;
            NowGunStat.damageOneBullet = this.OriginGunStat.damageOneBullet + this.AddGunStat.damageOneBullet;
        }
    }

    /// <summary>
    /// 다운시간 감소
    /// </summary>
    public float add_decrement
    {
        get
        {
            return AddGunStat.decrement;
        }

        set
        {
            AddGunStat.decrement = value;
            NowGunStat.decrement = this.OriginGunStat.decrement + this.AddGunStat.decrement;
        }
    }

    /// <summary>
    /// 무기에 따른 다운시간 감소
    /// </summary>
    public float add_detriggerDecrementBonus
    {
        get
        {
            return AddGunStat.detriggerDecrementBonus;
        }

        set
        {
            AddGunStat.detriggerDecrementBonus = value;
            // Kept apart from add_decrement; each setter changes only its own live field.
            NowGunStat.detriggerDecrementBonus = this.OriginGunStat.detriggerDecrementBonus + this.AddGunStat.detriggerDecrementBonus;
        }
    }

    /// <summary>
    /// 연사속도.
    /// </summary>
    public float add_fireRate
    {
        get
        {
            return AddGunStat.fireRate;
        }

        set
        {
            AddGunStat.fireRate = value;
            NowGunStat.fireRate = this.OriginGunStat.fireRate + this.AddGunStat.fireRate;
        }
    }


    /// <summary>
    /// 교체시간.
    /// </summary>
    public float add_gunSwapInTime
    {
        get
        {
            // This property maps to the swapInTime field, and add_gunSwapOutTime below maps to
            // swapOutTime; the property names and field names differ.
            return AddGunStat.swapInTime;
        }

        set
        {
            AddGunStat.swapInTime = value;
            NowGunStat.swapInTime = this.OriginGunStat.swapInTime + this.AddGunStat.swapInTime;
        }
    }

    /// <summary>
    /// 사격 가능 시간.
    /// </summary>
    public float add_AvailableShotTime
    {
        get
        {
            return AddGunStat.AvailableShotTime;
        }

        set
        {
            AddGunStat.AvailableShotTime = value;
            NowGunStat.AvailableShotTime = this.OriginGunStat.AvailableShotTime + this.AddGunStat.AvailableShotTime;
        }
    }

    /// <summary>
    /// 스킬 사용 가능 시간.
    /// </summary>
    public float add_AvailableSkillTime
    {
        get
        {
            return AddGunStat.AvailableSkillTime;
        }

        set
        {
            AddGunStat.AvailableSkillTime = value;
            NowGunStat.AvailableSkillTime = this.OriginGunStat.AvailableSkillTime + this.AddGunStat.AvailableSkillTime;
        }
    }

    /// <summary>
    /// 교체시간.
    /// </summary>
    public float add_gunSwapOutTime
    {
        get
        {
            return AddGunStat.swapOutTime;
        }

        set
        {
            AddGunStat.swapOutTime = value;
            NowGunStat.swapOutTime = this.OriginGunStat.swapOutTime + this.AddGunStat.swapOutTime;
        }
    }


    /// <summary>
    /// 최대 반동.
    /// </summary>
    public float add_maxIncrement
    {
        get
        {
            return AddGunStat.maxIncrement;
        }

        set
        {
            AddGunStat.maxIncrement = value;
            NowGunStat.maxIncrement = this.OriginGunStat.maxIncrement + this.AddGunStat.maxIncrement;
        }
    }
    /// <summary>
    /// 최대 분산 각도.
    /// </summary>
    public float add_maxRecoilRadius
    {
        get
        {
            return AddGunStat.maxRecoilRadius;
        }

        set
        {
            AddGunStat.maxRecoilRadius = value;
            NowGunStat.maxRecoilRadius = this.OriginGunStat.maxRecoilRadius + this.AddGunStat.maxRecoilRadius;
        }
    }

    /// <summary>
    /// 최대 분산 각도.
    /// </summary>
    public float add_maxSpreadRadius
    {
        get
        {
            return AddGunStat.maxSpreadRadius;
        }

        set
        {
            AddGunStat.maxSpreadRadius = value;
            NowGunStat.maxSpreadRadius = this.OriginGunStat.maxSpreadRadius + this.AddGunStat.maxSpreadRadius;
        }
    }

    /// <summary>
    /// 최소 반동.
    /// </summary>
    public float add_minIncrement
    {
        get
        {
            return AddGunStat.minIncrement;
        }

        set
        {
            AddGunStat.minIncrement = value;
            NowGunStat.minIncrement = this.OriginGunStat.minIncrement + this.AddGunStat.minIncrement;
        }
    }

    /// <summary>
    /// 반동 각도.
    /// </summary>
	public float add_recoilAngle
	{
		get
		{
			return AddGunStat.recoilAngle;
		}
		set
		{
			AddGunStat.recoilAngle = value;
			NowGunStat.recoilAngle = OriginGunStat.recoilAngle + AddGunStat.recoilAngle;
		}
	}
	public float add_recoilSpeed
	{
		get
		{
			return AddGunStat.recoilSpeed;
		}
		set
		{
			AddGunStat.recoilSpeed = value;
			NowGunStat.recoilSpeed = OriginGunStat.recoilSpeed + AddGunStat.recoilSpeed;
		}
	}
    /// <summary>
    /// 반동 회수력.
    /// </summary>
	public float add_recoilWeight
	{
		get
		{
			return AddGunStat.recoilWeight;
		}
		set
		{
			AddGunStat.recoilWeight = value;
			NowGunStat.recoilWeight = OriginGunStat.recoilWeight + AddGunStat.recoilWeight;
		}
	}

    /// <summary>
    /// 재장전 시간.
    /// </summary>
    public float add_reloadRatio
    {
        get
        {
            return AddGunStat.reloadRatio;
        }
        set
        {
            AddGunStat.reloadRatio = value;
            // A negative bonus lowers the live ratio; for example, a base of 1 with a bonus of
            // -0.2 gives 0.8.
            NowGunStat.reloadRatio = OriginGunStat.reloadRatio + AddGunStat.reloadRatio;
        }
    }

    /// <summary>
    /// 숨는 시간.
    /// </summary>
    public float add_secondsToHide
    {
        get
        {
            // The live field is sitTime, not secondsToHide; add_secondsToStand below likewise uses
            // standTime.
            return AddGunStat.sitTime;
        }

        set
        {
            AddGunStat.sitTime = value;
            NowGunStat.sitTime = this.OriginGunStat.sitTime + this.AddGunStat.sitTime;
        }
    }
    /// <summary>
    /// 서있는 시간.
    /// </summary>
    public float add_secondsToStand
    {
        get
        {
            return AddGunStat.standTime;
        }

        set
        {
            AddGunStat.standTime = value;
            NowGunStat.standTime = this.OriginGunStat.standTime + this.AddGunStat.standTime;
        }
    }
    /// <summary>
    /// 한번에 발사되는 탄환 수.
    /// </summary>
	public int add_bulletCountAtOnce
	{
		get
		{
			return AddGunStat.bulletCountAtOnce;
		}
		set
		{
			AddGunStat.bulletCountAtOnce = value;
			// Integer sum of bullets fired at once; for example, a base of 1 with a bonus of 7
			// gives 8. usageBulletCountAtOnce below is summed separately, so the two counts can
			// differ.
			NowGunStat.bulletCountAtOnce = OriginGunStat.bulletCountAtOnce + AddGunStat.bulletCountAtOnce;
		}
	}

    /// <summary>
    /// 한 번에 소모되는 실제 탄환 수.
    /// </summary>
	public int add_usageBulletCountAtOnce
	{
		get
		{
			return AddGunStat.usageBulletCountAtOnce;
		}
		set
		{
			AddGunStat.usageBulletCountAtOnce = value;
			NowGunStat.usageBulletCountAtOnce = OriginGunStat.usageBulletCountAtOnce + AddGunStat.usageBulletCountAtOnce;
		}
	}

    /// <summary>
    /// 손 타입.
    /// </summary>
	public GunHandFireType add_gunHandType
	{
		get
		{
			return AddGunStat.gunHandType;
		}
		set
		{
			// Unlike the other properties, the hand type is not combined with the base. The live
			// value is set to the bonus value outright, so the base hand type only returns if that
			// value is written back.
			AddGunStat.gunHandType = value;
			NowGunStat.gunHandType = AddGunStat.gunHandType;
		}
	}
    /// <summary>
    /// 탄창 사이즈.
    /// </summary>
	public int add_magazineSize
	{
		get
		{
			return AddGunStat.magazineSize;
		}

		set
		{
			AddGunStat.magazineSize = value;
            // Integer sum; for example, a base magazine of 30 with a bonus of 10 gives 40. No sum
            // in this class is clamped, so a bonus of -40 would leave -10.
            NowGunStat.magazineSize = OriginGunStat.magazineSize + AddGunStat.magazineSize;
		}
	}

    /// <summary>
    /// 줌인 후 위치.
    /// </summary>
	public float add_rotationX
	{
		get
		{
			return AddGunStat.rotationX;
		}

		set
		{
			AddGunStat.rotationX = value;
			// The zoom-in pose fields rotationX, rotationZ and movementX, movementY and movementZ
			// are combined the same way, each as its own offset added to its own base value.
			NowGunStat.rotationX = OriginGunStat.rotationX + AddGunStat.rotationX;
		}
	}

	public float add_rotationZ
	{
		get
		{
			return AddGunStat.rotationZ;
		}

		set
		{
			AddGunStat.rotationZ = value;
			NowGunStat.rotationZ = OriginGunStat.rotationZ + AddGunStat.rotationZ;
		}
	}

	public float add_movementX
	{
		get
		{
			return AddGunStat.movementX;
		}

		set
		{
			AddGunStat.movementX = value;
			NowGunStat.movementX = OriginGunStat.movementX + AddGunStat.movementX;
		}
	}

	public float add_movementY
	{
		get
		{
			return AddGunStat.movementY;
		}

		set
		{
			AddGunStat.movementY = value;
			NowGunStat.movementY = OriginGunStat.movementY + AddGunStat.movementY;
		}
	}

	public float add_movementZ
	{
		get
		{
			return AddGunStat.movementZ;
		}

		set
		{
			AddGunStat.movementZ = value;
			NowGunStat.movementZ = OriginGunStat.movementZ + AddGunStat.movementZ;
		}
	}

    public float add_amplitudeX
    {
        get
        {
            return AddGunStat.amplitudeX;
        }

        set
        {
            AddGunStat.amplitudeX = value;
            // amplitudeX and amplitudeZ are summed independently; this class has no bonus for a Y
            // amplitude.
            NowGunStat.amplitudeX = OriginGunStat.amplitudeX + AddGunStat.amplitudeX;
        }
    }

    public float add_amplitudeZ
    {
        get
        {
            return AddGunStat.amplitudeZ;
        }

        set
        {
            AddGunStat.amplitudeZ = value;
            NowGunStat.amplitudeZ = OriginGunStat.amplitudeZ + AddGunStat.amplitudeZ;
        }
    }

    public float add_decrementRotation
    {
        get
        {
            return AddGunStat.decrementRotation;
        }

        set
        {
            AddGunStat.decrementRotation = value;
            // decrementRotation and decrementPosition are kept separate from the decrement field
            // set through add_decrement.
            NowGunStat.decrementRotation = OriginGunStat.decrementRotation + AddGunStat.decrementRotation;
        }
    }

    public float add_decrementPosition
    {
        get
        {
            return AddGunStat.decrementPosition;
        }

        set
        {
            AddGunStat.decrementPosition = value;
            NowGunStat.decrementPosition = OriginGunStat.decrementPosition + AddGunStat.decrementPosition;
        }
    }
}
