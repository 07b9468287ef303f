/*
 * Holds the muzzle, bullet and shell effects a gun shooter uses, as one normal set, one power set
 * and a stack of temporary status-effect sets. GetEffect returns the top of the stack whenever the
 * stack is non-empty, and otherwise the set chosen by SelectEffect, so a pushed status effect
 * overrides the selected type. ChangeEffect rewrites a slot in place and fills its empty parts
 * from the normal set. InitPrefabPool runs once from Start and creates pool entries for the normal
 * set's prefabs.
 */
using UnityEngine;
using Singleton;
using System.Collections.Generic;

[System.Serializable]
public class BulletGunEffect
{
	public GameObject eimitterEffect;	// 총구 이펙트
	public BulletBase bullet;			// 총알 이펙트
	public GameObject shell;			// 탄피
	public MAFIA.BULLET_MATERIAL_TYPE bulletMaterialType = MAFIA.BULLET_MATERIAL_TYPE.NORMAL_BULLET;

	/// <summary>
	/// Copies the four fields into this existing instance, so every holder of this object sees the
	/// new prefabs; the prefabs themselves are shared references.
	/// </summary>
	public void Set(BulletGunEffect that)
	{
		bulletMaterialType = that.bulletMaterialType;
		eimitterEffect = that.eimitterEffect;
		bullet = that.bullet;
		shell = that.shell;
	}
}


// 유니크한 캐릭터의 스킬 사용시 이펙트 및
// 몬스터의 특정 스킬 사용시 표현되는 이펙트.등
// 건이나 샷건등 타입의 슈터의 이펙트를 관리.
public class BattleGunBulletEffectManager : MonoBehaviour
{
	[SerializeField]
	public BulletGunEffect normalBullet = new BulletGunEffect();

	[SerializeField]
	public BulletGunEffect powerBullet = new BulletGunEffect();	// 강화 스킬 이펙트

	/// <summary>
	/// Pushed by AddSEEffect and popped by EraseSEEffect in last-in-first-out order; only the most
	/// recent entry is read.
	/// </summary>
	[HideInInspector]
	public Stack<BulletGunEffect> statusEffectBullet = new Stack<BulletGunEffect>(); //상태이상 스킬 이펙트

	[HideInInspector]
	public BULLET_TYPE type;

	/// <summary>
	/// Guards InitPrefabPool so that repeated calls, including the one from Start, do nothing after
	/// the first.
	/// </summary>
	private bool _Init;

	void Start()
	{
		InitPrefabPool();
	}

	public void InitPrefabPool()
	{
		if ( _Init )
		{
			return;
		}

		_Init = true;

		// A pool is created only when no pool exists yet for the same prefab, so managers that
		// share prefabs share one pool. The sizes are 20 emitters, 10 shells and 40 bullets, with
		// increasement off. Only the normal set's prefabs are pooled here.
		if ( null != normalBullet.eimitterEffect &&
		     !Singleton.Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool( normalBullet.eimitterEffect ) )
		{
			ObjectPoolData data = new ObjectPoolData();
			data.initSize = 20;
			data.increasement = false;
			Singleton.Singleton<mfObjectPoolManager>.Instance.CreatePool( normalBullet.eimitterEffect, data );
		}
		

		if ( null != normalBullet.shell && !Singleton.Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool( normalBullet.shell ) )
		{
			ObjectPoolData data = new ObjectPoolData();
			data.initSize = 10;
			data.increasement = false;
			Singleton.Singleton<mfObjectPoolManager>.Instance.CreatePool( normalBullet.shell, data );
		}

		if ( null != normalBullet.bullet && !Singleton.Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool( normalBullet.bullet.gameObject ) )
		{
			ObjectPoolData data = new ObjectPoolData();
			data.initSize = 40;
			data.increasement = false;
			Singleton.Singleton<mfObjectPoolManager>.Instance.CreatePool( normalBullet.bullet.gameObject, data );
		}
	}

	public void AddSEEffect( BulletGunEffect effect )
	{
		statusEffectBullet.Push( effect );
	}

	/// <summary>
	/// Pop throws on an empty stack, so the count is checked first and extra calls are harmless.
	/// </summary>
	public void EraseSEEffect()
	{
		if ( statusEffectBullet.Count > 0 )
		{
			statusEffectBullet.Pop();
		}
	}

	/// <summary>
	/// For STATUS_EFFECT this edits the current top of the stack. Example: passing a set that has
	/// only a bullet keeps that bullet and takes the emitter and the shell from normalBullet.
	/// </summary>
	public void ChangeEffect( BULLET_TYPE bulletType, BulletGunEffect effect )
	{
		var findBullet = _GetEffect(bulletType);

		findBullet.Set(effect);

		if ( findBullet.bullet == null )
		{
			findBullet.bullet = normalBullet.bullet;
		}

		if ( findBullet.eimitterEffect == null )
		{
			findBullet.eimitterEffect = normalBullet.eimitterEffect;
		}

		if ( findBullet.shell == null )
		{
			findBullet.shell = normalBullet.shell;
		}
	}

	/// <summary>
	/// Only records the type; GetEffect reads it later.
	/// </summary>
	public void SelectEffect( BULLET_TYPE bulletType )
	{
		type = bulletType;
	}

	public BulletGunEffect GetEffect()
	{
		if ( statusEffectBullet.Count > 0 )
		{
			return statusEffectBullet.Peek();
		}

		return _GetEffect(type);
	}

	private BulletGunEffect _GetEffect(BULLET_TYPE bulletType)
	{
		BulletGunEffect bullet = null;

		switch ( bulletType )
		{
		case BULLET_TYPE.NORMAL:
			bullet = normalBullet;
			break;
		case BULLET_TYPE.POWER_BULLET:
			bullet = powerBullet;
			break;
		// Reads the top of the stack, so this case needs at least one pushed entry, because Peek
		// throws on an empty stack.
		case BULLET_TYPE.STATUS_EFFECT:
			bullet = statusEffectBullet.Peek();
			break;
		// Values not listed fall back to normalBullet.
		default:
			bullet = normalBullet;
			break;
		}

		return bullet;
	}
}
