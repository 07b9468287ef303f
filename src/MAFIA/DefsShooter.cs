/*
 * Implements typed, enum-like state sets for shooters, cars, guns and skills as classes with
 * static readonly instances. Each subclass constructor appends the new instance to that subclass's
 * own states list. Its explicit int cast searches that list for a matching InternalValue and
 * returns the shared instance or null. States can therefore be compared by reference. Value spaces
 * are separate per subclass, so SHOOTER_STATE.IDLE and CAR_STATE.IDLE both use 100 without
 * clashing.
 */
using System.Collections.Generic;
using UnityEngine;

// ShooterState GUN SYSTEM
public class STATE_BASE
{
    protected STATE_BASE( int internalValue )
    {
        this.InternalValue = internalValue;
    }
    
    /// <summary>
    /// The setter is protected, so only the state classes can change the value after construction.
    /// </summary>
    public int InternalValue { get; protected set; }
    
    /// <summary>
    /// Returns null for every value; only the subclass casts resolve real states.
    /// </summary>
    public static explicit operator STATE_BASE( int rValue )
    {
        return null;
    }    
}

public class SHOOTER_STATE : STATE_BASE
{
    /// <summary>
    /// Registration in the constructor is what lets the cast find this instance. The constructor is
    /// protected, so code outside the class hierarchy cannot create more states.
    /// </summary>
    protected SHOOTER_STATE( int internalValue ) : base( internalValue )
    {
        states.Add( this );
    }
    public static explicit operator SHOOTER_STATE( int rValue )
    {
        // Searches linearly in registration order and the first match wins. Example:
        // (SHOOTER_STATE)5 returns DIE, while (SHOOTER_STATE)7 returns null.
        for( int i = 0; i < states.Count; i++ )
        {
            if( states[i].InternalValue == rValue )
                return states[i];
        }
        return null;
    }

    /// <summary>
    /// Must stay declared above the instances. Static initializers run in textual order, so a list
    /// declared later would still be null when the constructors call Add.
    /// </summary>
    public static readonly List<SHOOTER_STATE> states = new List<SHOOTER_STATE>();

    // ALL
    public static readonly SHOOTER_STATE ALL = new SHOOTER_STATE( 10000 );
    public static readonly SHOOTER_STATE STAND_CROUCH = new SHOOTER_STATE( 10001 );

    // AIANIMATION STATE
    public static readonly SHOOTER_STATE STAND = new SHOOTER_STATE( 1 );
    public static readonly SHOOTER_STATE CROUCH = new SHOOTER_STATE( 2 );
    public static readonly SHOOTER_STATE STANDING = new SHOOTER_STATE( 3 );
    public static readonly SHOOTER_STATE CROUCHING = new SHOOTER_STATE( 4 );
    public static readonly SHOOTER_STATE DIE = new SHOOTER_STATE( 5 );


    // GunAnimationState
    public static readonly SHOOTER_STATE IDLE = new SHOOTER_STATE( 100 );
    public static readonly SHOOTER_STATE SKILL = new SHOOTER_STATE( 101 );
}

public class CAR_STATE : STATE_BASE
{
    protected CAR_STATE( int internalValue ) : base( internalValue )
    {
        states.Add( this );
    }
    public static explicit operator CAR_STATE( int rValue )
    {
        for( int i = 0; i < states.Count; i++ )
        {
            if( states[i].InternalValue == rValue )
                return states[i];
        }
        return null;
    }

    /// <summary>
    /// Declared before the instances for the same initialization-order reason as
    /// SHOOTER_STATE.states.
    /// </summary>
    public static readonly List<CAR_STATE> states = new List<CAR_STATE>();

    /// <summary>
    /// Damage levels step by 10, so (CAR_STATE)115 matches nothing and returns null.
    /// </summary>
    public static readonly CAR_STATE IDLE = new CAR_STATE( 100 );
    public static readonly CAR_STATE DAMAGE_01 = new CAR_STATE( 110 );
    public static readonly CAR_STATE DAMAGE_02 = new CAR_STATE( 120 );
    public static readonly CAR_STATE DAMAGE_03 = new CAR_STATE( 130 );
}

// 총 하나의 기능이 하나의 상태
public class GUN_STATE_NEW : STATE_BASE
{
    protected GUN_STATE_NEW( int internalValue ) : base( internalValue )
    {
        states.Add( this );
    }
    public static explicit operator GUN_STATE_NEW( int rValue )
    {
        for( int i = 0; i < states.Count; i++ )
        {
            if( states[i].InternalValue == rValue )
                return states[i];
        }
        return null;
    }

    /// <summary>
    /// Holds all fourteen gun states, values 1 to 14, in declaration order.
    /// </summary>
    public static readonly List<GUN_STATE_NEW> states = new List<GUN_STATE_NEW>();

    public static readonly GUN_STATE_NEW IDLE = new GUN_STATE_NEW( 1 );
    public static readonly GUN_STATE_NEW TRIGGER = new GUN_STATE_NEW( 2 );
    public static readonly GUN_STATE_NEW RELOAD = new GUN_STATE_NEW( 3 );
    public static readonly GUN_STATE_NEW RELOADBERAK = new GUN_STATE_NEW( 4 );
    public static readonly GUN_STATE_NEW PACK = new GUN_STATE_NEW( 5 );
    public static readonly GUN_STATE_NEW UNPACK = new GUN_STATE_NEW( 6 );
    public static readonly GUN_STATE_NEW DIE = new GUN_STATE_NEW( 7 );
    public static readonly GUN_STATE_NEW ZOOMIN = new GUN_STATE_NEW( 8 );
    public static readonly GUN_STATE_NEW ZOOMOUT = new GUN_STATE_NEW( 9 );
    public static readonly GUN_STATE_NEW FIRE = new GUN_STATE_NEW( 10 );
    public static readonly GUN_STATE_NEW CHARGING_START = new GUN_STATE_NEW( 11 );
    public static readonly GUN_STATE_NEW CHARGING_END = new GUN_STATE_NEW( 12 );
    public static readonly GUN_STATE_NEW CHECK_CAN_FIRE  = new GUN_STATE_NEW( 13 );
    public static readonly GUN_STATE_NEW IDLE_SKILL = new GUN_STATE_NEW(14);

}
public class SKILL_STATE : STATE_BASE
{
    protected SKILL_STATE( int internalValue ) : base( internalValue )
    {
        states.Add( this );
    }
    public static explicit operator SKILL_STATE( int rValue )
    {
        for( int i = 0; i < states.Count; i++ )
        {
            if( states[i].InternalValue == rValue )
                return states[i];
        }
        return null;
    }

    /// <summary>
    /// Holds four skill states, values 1 to 4. As in the other classes, the list must precede them.
    /// </summary>
    public static readonly List<SKILL_STATE> states = new List<SKILL_STATE>();

    public static readonly SKILL_STATE COOL = new SKILL_STATE( 1 );
    public static readonly SKILL_STATE COOLREADY = new SKILL_STATE( 2 );
    public static readonly SKILL_STATE READY = new SKILL_STATE( 3 );
    public static readonly SKILL_STATE DOSKILL = new SKILL_STATE( 4 );
}


namespace MAFIA 
{
    /// <summary>
    /// EmptyIndex is a mutable static field rather than a const, so its value is read at runtime
    /// and could be reassigned.
    /// </summary>
    public static class  STATIC
	{
		//------------------------------------
		// 상수 리스트 
		//---------------------
		// - 게임 통상 제네릭 상수.
		//------------------------------------	
        public static uint EmptyIndex = 0;
	}

}
