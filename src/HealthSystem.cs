/*
 * Tracks one unit's hit points, binds the HitBox components beneath it and turns HP changes into
 * feedback. Start fills HP to maxHP, rebinds the hit boxes and initialises the gauge. SetHP takes
 * new values and derives damage from the drop. It runs OnDamage for knockback, vibration, screen
 * effects and callbacks. It then refreshes the gauge, the low-HP effect and the shooter's hurt
 * face.
 */
using UnityEngine;
using MAFIA;
using System.Collections.Generic;


public enum HEALTHSYS_BIND_TYPE
{
	RIGID,
	SKIN,
	NONE
}

public class HealthSystem : MonoBehaviour
{
	public Player					OwnerPlayer;
	private Unit					_OwnerUnit;
	private ShooterBase				_OwnerShooter;
	public HEALTHSYS_BIND_TYPE		bindType;

	public bool						dirtyCurrentHP;
	public float					maxHP = 1.0f;
	private float					_currentHP = 1.0f;
	public  float					currentHPRatio = 1.0f;
	public float					recoveryMaxHP;
	public float					recoveryRatio;
	public float					recover;
	public float					recoveryStartTime;
	public TransFormOffset			gaugeParent;
	public MafiaHPGauge				hpGauge;
	public bool						dead;

	public int						coreHitBoxIndex;
	public List<HitBox>				hitBoxes = new List<HitBox>();
	public Dictionary<int, HitBox>	hitBoxesDictionary = new Dictionary<int, HitBox>();


	[HideInInspector]
	public System.Action<BATTLE_OBJECT_TYPE, float>	onDamageCallback = null;
	public System.Action<float,float> onDamageHpCallback = null;


	bool _lowHP;

	/// <summary>
	/// The setter marks the cached ratio stale, so the next read of GetCurrentHPRatio recomputes
	/// it.
	/// </summary>
	public float currentHP
	{
		set
		{
			_currentHP = value;
			dirtyCurrentHP = true;
		}
		get { return _currentHP; }
	}

	/// <summary>
	/// Returns 0 when maxHP is zero or less. Otherwise the ratio is recomputed only after currentHP
	/// was set: 30 of 120 HP gives 0.25.
	/// </summary>
	public float GetCurrentHPRatio {
		get {
			if ( maxHP <= 0.0f )
			{
				return 0.0f;
			}

			if ( dirtyCurrentHP == true )
			{
				dirtyCurrentHP = false;
				currentHPRatio = currentHP / maxHP;
			}

			return currentHPRatio;
		}
	}

	/// <summary>
	/// While no shooter is cached, each non-null assignment tries to cast the unit to ShooterBase.
	/// Once a shooter is cached it is kept, even if the unit changes.
	/// </summary>
	public Unit OwnerUnit
	{
		get {
			return _OwnerUnit;
		}
		set
		{
			_OwnerUnit = value;
			if ( ( _OwnerShooter == null ) && ( _OwnerUnit != null ) )
			{
				_OwnerShooter =  _OwnerUnit as ShooterBase;
			}
		}

	}

	/// <summary>
	/// Looks up by HitBox.index, which RebindHitBoxes numbers from 1. Returns null for an unknown
	/// index.
	/// </summary>
	public HitBox GetHitBox( int hitboxIndex )
	{
		if ( hitBoxesDictionary.ContainsKey( hitboxIndex ) == false )
		{
			return null;
		}

		return hitBoxesDictionary[hitboxIndex] ;
	}

	public HitBox GetCoreHitBox( )
	{
		if ( hitBoxes.Count <= coreHitBoxIndex )
		{
			return null;
		}

		return hitBoxes[coreHitBoxIndex];
	}

	void Start()
	{
		currentHP = recoveryMaxHP = maxHP;
		dead = false;
		_lowHP = false;

		// for local calculation of hit box
		RebindHitBoxes();

		InitHPGauge();
	}

	void OnDestroy( )
	{
		if ( hpGauge )
		{
			Singleton.Singleton<HPGaugeManager>.Instance.RemoveHPGauge ( hpGauge );
		}
	}

	public void InitHPGauge()
	{
		if ( null != hpGauge )
		{
			hpGauge.InitHpInfo( currentHP, recoveryMaxHP, maxHP );
		}
	}

	public void OnDamage( float damage, MafiaPacket.DamageTypeUnit damageType )
	{
        // The AI is notified before the zero check, with damage as a fraction of maxHP: 25 of 100
        // sends 0.25.
        if ( OwnerUnit && OwnerUnit.AI )
            OwnerUnit.AI.AddEvent ( MAFIA.AI_EVENT_TYPE.DAMEGE, damage / maxHP );

		if ( damage <= 0.0f )
		{
			return;
		}

		bool isCritical = false;
		// A hit counts as critical only when it is a critical attack on a shooter's head. That
		// brings knockback and the stronger vibration.
		if ( damageType.attack_type == (int) MafiaPacket.AttackTypeEnum.AtkCritical && damageType.defense_type == (int) MafiaPacket.DefenseTypeEnum.DefShooterHead )
		{
			// send knockback event
			_OwnerShooter.OnKnockBack();
			isCritical = true;

			if(OwnerPlayer.playerInfo.playerData.controlledTarget)
				Singleton.Singleton<NativeManager>.Instance.Viberate(NativeManager.VIBRATE_TYPE.CRITICAL_DAMAGED);
		}
		else
		{
			OwnerUnit.OnDamage( false );
			if(OwnerPlayer.playerInfo.playerData.controlledTarget)
				Singleton.Singleton<NativeManager>.Instance.Viberate(NativeManager.VIBRATE_TYPE.DAMAGED);
		}

		if ( damage > 0.0f )
		{
			if ( hpGauge != null )
			{
				hpGauge.ShakeGauge( );
			}

			// Damage numbers appear only for units the local player does not control. The
			// controlled unit gets camera and screen effects instead.
			if ( !OwnerPlayer.playerInfo.playerData.controlledTarget )
			{
				Singleton.Singleton<GameManager>.Instance.inGameUI.damageDisplay.DamageDisplay( damage, OwnerUnit, damageType );
			}
			else
			{
				if(isCritical && OwnerPlayer.playerInfo.playerData.controlledTarget)
				{
					Singleton.Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation( CameraAnimation.KnockBack );
					Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Show( string.Empty, "HitMyheadCri" );
				}
				if ( hpGauge != null && hpGauge.gaugeType == HP_GAUGE_TYPE.CAR_HP_GAUGE )
				{
					Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Show( string.Empty, "HitMyCar" );
				}
				else if ( hpGauge != null && hpGauge.gaugeType == HP_GAUGE_TYPE.SHOOTER_HP_GAUGE )
				{
					Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Show( string.Empty, "HitMyShooter" );
				}
			}
		}

		// When called from SetHP, both callbacks receive the ratio after currentHP has already
		// been updated.
		if ( onDamageCallback != null )
			onDamageCallback ( OwnerUnit.GetBattleObjectType ( ), currentHP / maxHP );

		if ( onDamageHpCallback != null )
			onDamageHpCallback( damage , currentHP / maxHP );
	}

	/// <summary>
	/// Rebuilds both collections, including inactive children. Each kept box gets this as owner and
	/// a 1-based index in discovery order. The box with the highest ratio becomes core, and ties
	/// keep the earlier box. If no ratio exceeds 0, coreHitBoxIndex keeps its old value.
	/// </summary>
	public void RebindHitBoxes( )
	{
		hitBoxes.Clear( );
		hitBoxesDictionary.Clear( );

		// bind HitBox
		HitBox[] ary = GetComponentsInChildren<HitBox>( true );

		int index = 0;
		float coreRatio = 0f;
		for ( int i = 0; i < ary.Length; i++ )
		{
			{
				if ( !IsMyHitBox ( ary[i] ) )
				{
					continue;
				}

				ary[i].health = this;
				ary[i].index = index + 1;

				if ( ary[i].ratio > coreRatio )
				{
					coreRatio = ary[i].ratio;
					coreHitBoxIndex = index;
				}

				index++;
				hitBoxes.Add ( ary[i] );
				hitBoxesDictionary.Add ( ary[i].index, ary[i] );
			}
		}
	}

	/// <summary>
	/// A box belongs here only if the nearest HealthSystem above it is this one, so boxes under a
	/// nested HealthSystem are left to that owner. The search starts at the parent, not at the
	/// box's own GameObject.
	/// </summary>
	bool IsMyHitBox( HitBox hb)
	{
		Transform 	parentTrans	= hb.transform.parent;

		while ( parentTrans != null )
		{
			HealthSystem	selfHealthSys = parentTrans.GetComponent<HealthSystem>();
			if ( selfHealthSys != null )
			{
				return ( selfHealthSys == this );
			}
			parentTrans = parentTrans.parent;
		}

		return false;
	}

	/// <summary>
	/// Zeroes every bound box's HP and sets dead, after which SetRecoveryMaxHP returns without
	/// change.
	/// </summary>
	public void OnDie()
	{
		for(int i = 0; i < hitBoxes.Count; ++i)
        {
			if(hitBoxes[i] != null) hitBoxes[i].currentHP = 0.0f;
		}
		dead = true;
    }

	public void SetRecoveryMaxHP( float hp )
	{
		if ( dead )
		{
			return;
		}
		recoveryMaxHP = hp;
	}

	/// <summary>
	/// Damage is taken from the unclamped hp, so SetHP(-20) at 50 HP reports 70 damage while
	/// currentHP becomes 0. An increase in HP skips OnDamage.
	/// </summary>
	public void SetHP( float hp, float remainShield, MafiaPacket.DamageTypeUnit damageType )
	{
		float	beforeCurrentHP = currentHP;
		this.currentHP = Mathf.Clamp( hp, 0f, maxHP );
		this.dirtyCurrentHP = true;

		float damage = beforeCurrentHP - hp;
		if ( damage > 0.0f )
		{
			OnDamage( damage, damageType );
		}

		if ( hpGauge )
		{
			hpGauge.SetHpInfo( currentHP, recoveryMaxHP, maxHP, remainShield, damageType, false );

			bool isControlledPlayer = OwnerPlayer.playerInfo.playerData.controlledTarget;

			// The low-HP effect works as a latch for the controlled shooter. It is shown once when
			// the ratio falls to the GlobalValue threshold or below, and hidden once when the
			// ratio rises above it, so it is not re-shown on each hit.
			if ( !_lowHP && isControlledPlayer && hpGauge.gaugeType == HP_GAUGE_TYPE.SHOOTER_HP_GAUGE && ( currentHP / maxHP ) <= Singleton.Singleton<GlobalValue>.Instance.lowHPScreenEffectStartRatio )
			{
				Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Show( string.Empty, "LowHP" );
				_lowHP = true;
			}
			else if ( _lowHP && isControlledPlayer && hpGauge.gaugeType == HP_GAUGE_TYPE.SHOOTER_HP_GAUGE && ( currentHP / maxHP ) > Singleton.Singleton<GlobalValue>.Instance.lowHPScreenEffectStartRatio )
			{
				Singleton.Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Hide( "LowHP" );
				_lowHP = false;
			}
		}

		if ( null != _OwnerShooter )
		{
			_OwnerShooter.mafiaAnimator.SetHurtFace ( GetCurrentHPRatio );
		}
	}
}
