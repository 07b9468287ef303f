/*
 * Serves as the base MonoBehaviour for battle entities, holding their effect manager, commander,
 * skill holder and status-effect holder. Its static helpers navigate between related objects.
 * GetUnit is the starting point: a gun maps to its Owner, and anything else is cast to Unit. From
 * a unit's player come the main shooter, driver and car. GetGun and GetShooterBase build on
 * GetUnit, and the GetBattleObject overloads dispatch a target-type enum to those helpers. Every
 * path branches on the type reported by the virtual GetBattleObjectType, so a subclass reporting
 * GUN must actually be a GunBase for the gun paths to return it.
 */
using System;
using UnityEngine;

public partial struct BattleObjectIdSet {

	//! MafiaPlayer 또는 MafiaNpc
	public UInt32 ownerIdx;

	//! Shooter의 경우 shooter 차량, Driver의 경우 Driver 차량.
	public UInt32 targetIdx;
}

public class BattleObject : MonoBehaviour {

	public BattleObjectEffectManagerSet effectManager;

	public StateCommanderBase commander;

	public mfSkillHolder skillHolder;

	public mfStatusEffectHolder SEHolder;

	public FunctionHandler< BATTLE_EVENT_TYPE, object > eventCallbackHandler = new FunctionHandler< BATTLE_EVENT_TYPE, object >();

	//! BattlePartManager의 GetIDs를 override 해서 Ids를 리턴함. 
	public virtual BattleObjectIdSet GetIDs() {

		// The base version returns a default-initialised set, and subclasses override it to fill
		// in real indices.
		BattleObjectIdSet ids = new BattleObjectIdSet();

		return ids;
	}

	public void DisableObject() { // 풀링던지던지 Reset 할 때 반드시 불러줘야 함.

		// Only the status-effect holder is shut down here, and an object with no holder assigned
		// is skipped.
		if( SEHolder != null ) {

			SEHolder.DisableHolder();
		}
	}

	//! Wakeup.. Awaked~!!
	protected virtual void Awake() {

		// GetComponentInChildren searches this object and then its children, leaving the field
		// null if none is found. An override that doesn't call base leaves effectManager unset.
		effectManager = this.gameObject.GetComponentInChildren< BattleObjectEffectManagerSet >();
	}

	//! 자신의 타입을 리턴.
	public virtual MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType() {

		// Because the base reports OBJ, the helpers treat a plain BattleObject as a non-gun, and
		// GetUnit then yields null unless it is a Unit.
		return MAFIA.BATTLE_OBJECT_TYPE.OBJ;
	}

	public static ShooterBase GetOwnerShooter( BattleObject myBattleObject ) { // 주인

		// This goes through the gun, so for a shooter it is the Owner of its currently selected
		// gun, and it is null when no gun resolves.
		GunBase gun = GetGun( myBattleObject );
		if( gun == null ) {

			return null;
		}

		return gun.Owner;
	}

	public static ShooterBase GetMainShooter( BattleObject myBattleObject ) { // 주인 총쏘는애.

		// This returns the player's main shooter, which may be a different object from the one
		// passed in.
		Unit unit = GetUnit( myBattleObject );
		if( unit == null ) {

			return null;
		}

		return unit.player.GetMainShooter();
	}

	public static Shooter GetShooter( BattleObject myBattleObject ) {

		return GetShooterBase( myBattleObject ) as Shooter;
	}

	public static ShooterBase GetShooterBase( BattleObject myBattleObject ) { // 메인 타겟

		// A gun is answered directly from its Owner. Otherwise the unit itself is used when it is
		// a ShooterBase, and only after that does the lookup fall back to the player's main
		// shooter.
		ShooterBase shooter = GetUnit( myBattleObject ) as ShooterBase;

		if( myBattleObject.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN ) {

			GunBase gunBase = myBattleObject as GunBase;
			if( gunBase != null ) {

				return gunBase.Owner;
			}

			return null;
		}

		if( shooter == null ) {

			Unit unit = GetUnit( myBattleObject );
			if( unit != null ) {

				shooter = unit.player.GetMainShooter();
			}
		}

		return shooter;
	}

	public static GunBase GetGun( BattleObject myBattleObject ) {

		// A gun returns itself; any other object returns its shooter's selected gun, or null when
		// no shooter resolves.
		MAFIA.BATTLE_OBJECT_TYPE type = myBattleObject.GetBattleObjectType();

		if( type == MAFIA.BATTLE_OBJECT_TYPE.GUN ) {

			return myBattleObject as GunBase;
		}

		ShooterBase shooter = GetShooterBase( myBattleObject );

		if( shooter != null ) {

			return shooter.gunManager.selectedGun;
		}

		return null;
	}

	public static MafiaCar GetCar( BattleObject myBattleObject ) {

		// This expects myBattleObject to resolve to a Unit with a player; unlike the effect-target
		// overload of GetBattleObject, there is no fallback here.
		Unit unit = GetUnit( myBattleObject );

		return unit.player.GetCar();
	}

	public static Driver GetDriver( BattleObject myBattleObject ) {

		Unit unit = GetUnit( myBattleObject );

		return unit.player.GetMainDriver() as Driver;
	}

	public static Unit GetUnit( BattleObject myBattleObject ) { // 시작점

		// Only GUN is redirected, to its owner. For any other type the cast returns null unless
		// the object is a Unit.
		MAFIA.BATTLE_OBJECT_TYPE type = myBattleObject.GetBattleObjectType();

		switch( type ) {

		case MAFIA.BATTLE_OBJECT_TYPE.GUN:

			GunBase gun = myBattleObject as GunBase;
			return gun.Owner;
		}

		return myBattleObject as Unit;
	}

	public static BattleObject GetBattleObject( BattleObject target, MAFIA.STATUSEFFECT_TARGET type ) {

		BattleObject battleObject = null;

		switch( type ) {

		case MAFIA.STATUSEFFECT_TARGET.CAR:
			battleObject = BattleObject.GetCar( target );
			break;

		case MAFIA.STATUSEFFECT_TARGET.SHOOTER:
			// GetShooter casts to Shooter, so a shooter that is only a ShooterBase yields null
			// here.
			battleObject = BattleObject.GetShooter( target );
			break;

		case MAFIA.STATUSEFFECT_TARGET.GUN:
			battleObject = BattleObject.GetGun( target );
			break;

		// Types without a mapping resolve to the target itself.
		default:
			battleObject = target;
			break;
		}

		return battleObject;
	}

	public static BattleObject GetBattleObject( BattleObject target, MAFIA.BATTLE_OBJECT_TYPE type ) {

		BattleObject battleObject = null;

		switch( type ) {

		case MAFIA.BATTLE_OBJECT_TYPE.CAR:
			battleObject = BattleObject.GetCar( target );
			break;

		case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
			battleObject = BattleObject.GetShooter( target );
			break;

		case MAFIA.BATTLE_OBJECT_TYPE.GUN:
			battleObject = BattleObject.GetGun( target );
			break;

		default:
			battleObject = target;
			break;
		}

		return battleObject;
	}

	public static BattleObject GetBattleObject( BattleObject target, BATTLE_EFFECT_TARGET_TYPE effectTargetType ) {

		// A gun resolves every relative through its Owner's player; GUN and unknown types return
		// the gun itself.
		if( target.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN ) {
			
			GunBase gun = BattleObject.GetGun( target );
			switch( effectTargetType ) {
				
			case BATTLE_EFFECT_TARGET_TYPE.GUN : return target;
			case BATTLE_EFFECT_TARGET_TYPE.CAR : return gun.Owner.player.GetCar();
			case BATTLE_EFFECT_TARGET_TYPE.DRIVER : return gun.Owner.player.GetMainDriver();
			case BATTLE_EFFECT_TARGET_TYPE.SHOOTER : return gun.Owner;
			default : return target;
			}
		}

		switch( effectTargetType ) {

		case BATTLE_EFFECT_TARGET_TYPE.GUN :

			// The shooter's selected gun is tried first, then the player's main shooter's gun, and
			// the target itself is returned when neither resolves.
			ShooterBase shooter = BattleObject.GetShooterBase( target );

			if( shooter != null ) {

				return shooter.gunManager.selectedGun;
			}

			Unit unit = BattleObject.GetUnit( target );
			if( unit != null && unit.player != null ) {

				return unit.player.GetMainShooter().gunManager.selectedGun;
			}

			return target;

		case BATTLE_EFFECT_TARGET_TYPE.CAR :

			Unit unit2 = BattleObject.GetUnit( target );
			if( unit2 != null && unit2.player != null ) {
				
				return unit2.player.GetCar();
			}

			return target;

		case BATTLE_EFFECT_TARGET_TYPE.DRIVER :

			Unit unit3 = BattleObject.GetUnit( target );
			if( unit3 != null && unit3.player != null ) {
				
				return unit3.player.GetMainDriver();
			}

			return target;

		case BATTLE_EFFECT_TARGET_TYPE.SHOOTER :
			
			// A shooter or driver counts as its own shooter target, so it is returned unchanged
			// instead of being swapped for the player's main shooter.
			if( target.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER || target.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.DRIVER ){
				return target;
			}
			
			Unit unit4 = BattleObject.GetUnit( target );
			if( unit4 != null && unit4.player != null ) {
				
				return unit4.player.GetMainShooter();
			}
			
			return target;
			
		default : return target;
		}
	}
}
