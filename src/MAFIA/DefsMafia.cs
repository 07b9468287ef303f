namespace MAFIA
{
/// <summary>
/// 수류탄 동적 정보.<para/>
/// 수류탄. 섬광 수류탄. 화염병. 염산 수류탄 정보.
/// </summary>
public abstract class VirtualServerGrenadeBaseInfo
{
	/// <summary>
	/// The defaults all return zero, so callers can read any stat through the base type. A grenade
	/// that does not override a stat reports 0 for it.
	/// </summary>
	protected VirtualServerGrenadeBaseInfo() { }

	public int level;

	/// <summary>
	/// 수류탄 유형.<para/>
	/// 클라이언트도 위 enum이랑 인덱스 똑같아야 한다.<para/>
	/// 액티브 스킬에도 이정보 사용중.
	/// </summary>
	public virtual GrenadeType Type { get { return GrenadeType.None; } }

	/// <summary>
	/// 차량에 주는 데미지.
	/// </summary>
	public virtual float DamageToCar { get { return 0f; } }
	
	/// <summary>
	/// 사람에게 주는 데미지.
	/// </summary>
	public virtual float GetDamageToMan(bool isHide = false) { return 0f; }
	
	/// <summary>
	/// 유효 시간(화염병/염산/섬광).
	/// </summary>
	public virtual float DuringTime { get { return 0f; } }
	
	/// <summary>
	/// 화염병/염산 : 데미지가 주는 횟수. (유효시간까지 계속 주는 데미지가 발생하는 것은 맞다.)
	/// </summary>
	public virtual int DamageCount { get { return 0; } }
}

/// <summary>
/// 수류탄 동적 정보.
/// </summary>
public class VirtualServerGrenadeInfo : VirtualServerGrenadeBaseInfo
{
	public VirtualServerGrenadeInfo() { }

	/// <summary>
	/// A plain grenade has only car and man damage. It has no duration and no damage count, so both
	/// stay 0.
	/// </summary>
	public override GrenadeType Type { get { return GrenadeType.Grenade; } }
	
	/// <summary>
	/// 차량에 주는 데미지.
	/// </summary>
	public float damageToCar;
	public override float DamageToCar { get { return damageToCar; } }
	
	/// <summary>
	/// 사람에게 주는 데미지.
	/// </summary>
	public float damageToMan;
	public override float GetDamageToMan(bool isHide = false) { return damageToMan; }
}

/// <summary>
/// 염산 수류탄 동적 정보.
/// </summary>
public class VirtualServerAcidInfo : VirtualServerGrenadeBaseInfo
{
	public VirtualServerAcidInfo() { }
	
	/// <summary>
	/// Acid gives no damage to people through this class, so GetDamageToMan returns 0. DuringTime
	/// is not overridden either.
	/// </summary>
	public override GrenadeType Type { get { return GrenadeType.Acid; } }
	
	/// <summary>
	/// 차량에 주는 데미지.
	/// </summary>
	public float damageToCar; 
	public override float DamageToCar { get { return damageToCar; } }
	
	/// <summary>
	/// 화염병/염산 : 데미지가 주는 횟수. (유효시간까지 계속 주는 데미지가 발생하는 것은 맞다.)
	/// </summary>
	public int damageCount;
	public override int DamageCount { get { return damageCount; } }
}

/// <summary>
/// 섬광 수류탄 동적 정보.
/// </summary>
public class VirtualServerFlashBangInfo : VirtualServerGrenadeBaseInfo
{
	public VirtualServerFlashBangInfo() { }
	
	/// <summary>
	/// A flash bang overrides only its duration. All of its damage values read as 0.
	/// </summary>
	public override GrenadeType Type { get { return GrenadeType.FlashBang; } }
	
	/// <summary>
	/// 유효 시간(화염병/염산/섬광).
	/// </summary>
	public float duringTime;
	public override float DuringTime { get { return duringTime; } }
}

/// <summary>
/// 화염병 동적 정보.<para/>
/// </summary>
public class VirtualServerMolotovInfo : VirtualServerGrenadeBaseInfo
{
	public VirtualServerMolotovInfo() { }
	
	/// <summary>
	/// The molotov does not override DuringTime, so it reports 0 even though its damage repeats
	/// damageCount times.
	/// </summary>
	public override GrenadeType Type { get { return GrenadeType.Molotov; } }
	
	/// <summary>
	/// 사람에게 주는 데미지.
	/// </summary>
	public float sitDamageToMan;
	public float standDamageToMan;
	/// <summary>
	/// When isHide is true the sitting damage is used, otherwise the standing damage. Other grenade
	/// types ignore the flag.
	/// </summary>
	public override float GetDamageToMan(bool isHide = false) 
	{
		if(isHide == true)
		{
			return sitDamageToMan;
		}
		else
		{
			return standDamageToMan;
		}
	}
	
	/// <summary>
	/// 화염병/염산 : 데미지가 주는 횟수. (유효시간까지 계속 주는 데미지가 발생하는 것은 맞다.)
	/// </summary>
	public int damageCount;
	public override int DamageCount { get { return damageCount; } }

}


/// <summary>
/// 소모 아이템 동적 정보.<para/>
/// 포션. 수리키트. 스팀팩. 링크 신호기 정보.
/// </summary>
public abstract class VirtualServerConsumableItemBaseInfo
{
	/// <summary>
	/// Same pattern as the grenade base: any stat that is not overridden reads 0 through the base
	/// type.
	/// </summary>
	protected VirtualServerConsumableItemBaseInfo() { }

	public int level;

	/// <summary>
	/// 소모 아이템 유형.<para/>
	/// 일단 위 enum이랑 인덱스 똑같아야 한다.<para/>
	/// 액티브 스킬에도 이정보 사용중.
	/// </summary>
	public virtual ConsumableItemType Type { get { return ConsumableItemType.NONE; } }	

	/// <summary>
	/// 회복 HP(포션/수리키트).
	/// </summary>
	public virtual float RecoveryHP { get { return 0f; } }
	
	/// <summary>
	/// 공격력 증가(스팀팩).
	/// </summary>
	public virtual float DamageBuff { get { return 0f; } }
	
	/// <summary>
	/// 방어력 감소(스팀팩).
	/// </summary>
	public virtual float ArmorReduce { get { return 0f; } }

	/// <summary>
	/// 유효 시간(스팀팩).
	/// </summary>
	public virtual float DuringTime { get { return 0f; } }
}

/// <summary>
/// 포션 동적 정보.
/// </summary>
public class VirtualServerPotionInfo : VirtualServerConsumableItemBaseInfo
{
	public VirtualServerPotionInfo() { }

	public override ConsumableItemType Type { get { return ConsumableItemType.POTION; } }

	/// <summary>
	/// 회복 HP(포션/수리키트).
	/// </summary>
	public float recoveryHP;
	public override float RecoveryHP { get { return recoveryHP; } }
}

/// <summary>
/// 수리키트 동적 정보.
/// </summary>
public class VirtualServerRepairKitInfo : VirtualServerConsumableItemBaseInfo
{
	public VirtualServerRepairKitInfo() { }
	
	public override ConsumableItemType Type { get { return ConsumableItemType.REPAIRKIT; } }
	
	/// <summary>
	/// 회복 HP(포션/수리키트).
	/// </summary>
	public float recoveryHP;
	public override float RecoveryHP { get { return recoveryHP; } }
}

/// <summary>
/// 스팀팩 동적 정보.
/// </summary>
public class VirtualServerStimPackInfo : VirtualServerConsumableItemBaseInfo
{
	public VirtualServerStimPackInfo() { }
	
	public override ConsumableItemType Type { get { return ConsumableItemType.STIMPACK; } }
	
	/// <summary>
	/// 공격력 증가(스팀팩).
	/// </summary>
	public float damageBuff;
	public override float DamageBuff { get { return damageBuff; } }
	
	/// <summary>
	/// 방어력 감소(스팀팩).
	/// </summary>
	public float armorReduce;
	public override float ArmorReduce { get { return armorReduce; } }
	
	/// <summary>
	/// 유효 시간(스팀팩).
	/// </summary>	
	public float duringTime;
	public override float DuringTime { get { return duringTime; } }
}
}
