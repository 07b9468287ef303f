/*
 * Maps character types and battle object types onto BATTLE_OBJECT_TYPE, SHOOTER_TYPE and
 * HP_GAUGE_TYPE through plain comparisons. Types that are not listed fall back to UNITPROP or
 * NONE, depending on the method.
 */
using MAFIA;

public static class mfTypeConverter
{
	/// <summary>
	/// UnitPropType을 BATTLE_OBJECT_TYPE로 변환한다.
	/// </summary>
	public static BATTLE_OBJECT_TYPE ConvertUnitType(CharType charType)
	{
		// Every branch below overwrites this, so the result is never NONE; any type other than
		// Car, Driver or Shooter00 to Shooter03 becomes UNITPROP.
		BATTLE_OBJECT_TYPE converType = BATTLE_OBJECT_TYPE.NONE;
		
		if (charType == CharType.Car)
		{
			converType = BATTLE_OBJECT_TYPE.CAR;
		}
		else if (charType == CharType.Driver)
		{
			converType = BATTLE_OBJECT_TYPE.DRIVER;
		}
		else if (charType == CharType.Shooter00 || 
				 charType == CharType.Shooter01 ||
				 charType == CharType.Shooter02 ||
				 charType == CharType.Shooter03)
		{
			converType = BATTLE_OBJECT_TYPE.SHOOTER;
		}
		else
		{
			converType = BATTLE_OBJECT_TYPE.UNITPROP;
		}
		
		return converType;
	}
	
	/// <summary>
	/// Only SHOOTER and DRIVER map to a shooter type, so CAR and every other value give NONE.
	/// </summary>
	public static SHOOTER_TYPE ConvertShooterType(BATTLE_OBJECT_TYPE unitType)
	{
		if(unitType == BATTLE_OBJECT_TYPE.SHOOTER)
		{
			return SHOOTER_TYPE.SHOOTER;
		}
		else if(unitType == BATTLE_OBJECT_TYPE.DRIVER)
		{
			return SHOOTER_TYPE.DRIVER;
		}
		
		return SHOOTER_TYPE.NONE;
	}
	
	public static HP_GAUGE_TYPE ConvertHpGaugeType(CharType charType)
	{
		// Here unlisted character types stay NONE, whereas ConvertUnitType maps them to UNITPROP,
		// which the other overload turns into PROP_HP_GAUGE; the two paths differ for those types.
		HP_GAUGE_TYPE converType = HP_GAUGE_TYPE.NONE;
		
		if (charType == CharType.Car)
		{
			converType = HP_GAUGE_TYPE.CAR_HP_GAUGE;
		}
		else if (charType == CharType.Driver)
		{
			converType = HP_GAUGE_TYPE.DRIVER_HP_GAUGE;
		}
		else if (charType == CharType.Shooter00 || 
				 charType == CharType.Shooter01 ||
				 charType == CharType.Shooter02 ||
				 charType == CharType.Shooter03)
		{
			converType = HP_GAUGE_TYPE.SHOOTER_HP_GAUGE;
		}
		
		return converType;
	}

	public static HP_GAUGE_TYPE ConvertHpGaugeType(BATTLE_OBJECT_TYPE unitType)
	{
		HP_GAUGE_TYPE converType = HP_GAUGE_TYPE.NONE;
		
		// GOLDTRUCK shares the car gauge, and PROPBOX and UNITPROP both get the prop gauge below.
		if (unitType == BATTLE_OBJECT_TYPE.CAR || unitType == BATTLE_OBJECT_TYPE.GOLDTRUCK)
		{
			converType = HP_GAUGE_TYPE.CAR_HP_GAUGE;
		}
		else if (unitType == BATTLE_OBJECT_TYPE.DRIVER)
		{
			converType = HP_GAUGE_TYPE.DRIVER_HP_GAUGE;
		}
		else if (unitType == BATTLE_OBJECT_TYPE.SHOOTER)
		{
			converType = HP_GAUGE_TYPE.SHOOTER_HP_GAUGE;
		}
		else if (unitType == BATTLE_OBJECT_TYPE.PROPBOX || unitType == BATTLE_OBJECT_TYPE.UNITPROP)
		{
			converType = HP_GAUGE_TYPE.PROP_HP_GAUGE;
		}
		
		return converType;
	}

}
