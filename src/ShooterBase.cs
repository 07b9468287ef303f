using UnityEngine;
using System.Collections.Generic;
using MAFIA;
using Singleton;

/// <summary>
/// A character riding a player's car: the shooters and the driver. It carries the guns
/// (gunManager), the avatar with its animator, hit boxes and hand sockets, and the state commander
/// whose FSM moves it between crouch and stand.
/// Order of a battle: SetInfo, ChangeAvatar, then the AI, Init, OnReady, OnStartBattle.
/// </summary>
public class ShooterBase : Unit
{
	public BattleGunManager gunManager;
	public MafiaShooterBaseAnimator mafiaAnimator;
	public ShooterAimDirectionRotator aimRotator;
	public ShooterStateCommander shooterCommander;
	public InputControllerBase inputController;
	public HitChecker hitChecker;

	public GameObject avata;
	public CharType characterType;
	public cShooterBaseInfo shooterBaseInfo;
	public ShooterBaseStat shooterAddStat = new ShooterBaseStat();

	/// <summary>
	/// Hand sockets by GunHandType; the guns are held there.
	/// </summary>
	public Dictionary<int, Transform> weaponSocket = new Dictionary<int, Transform>()
	{
		{ GunHandType.RightHand, null },
		{ GunHandType.LeftHand, null },
	};

	public VelocityChecker velcoityChecker = new VelocityChecker();
	public HeadShotCounter headShotCounter = new HeadShotCounter();

	/// <summary>
	/// True from the moment the shooter starts to crouch until it starts to stand; a shooter
	/// starts crouched.
	/// </summary>
	public bool crouched = true;

	bool _dying = false;

	/// <summary>
	/// The layer of the units this shooter shoots at.
	/// </summary>
	public string targetLayerName
	{
		get { return Singleton<BattlePlayerManager>.Instance.GetOtherTeamLayerName(player.playerInfo.playerData.teamNum); }
	}

	protected override void Awake()
	{
		base.Awake();

		shooterCommander = commander as ShooterStateCommander;
		if (shooterCommander == null)
		{
			shooterCommander = GetComponentInChildren<ShooterStateCommander>();
		}
		if (shooterCommander != null)
		{
			commander = shooterCommander;
		}

		if (gunManager == null)
		{
			gunManager = GetComponentInChildren<BattleGunManager>();
		}
		if (gunManager == null)
		{
			GameObject newObj = new GameObject(typeof(BattleGunManager).ToString());
			newObj.transform.parent = transform;
			gunManager = newObj.AddComponent<BattleGunManager>();
		}
		gunManager.SetOwner(this);
	}

	public override void SetInfo(cUnitBaseInfo info)
	{
		base.SetInfo(info);
		shooterBaseInfo = info as cShooterBaseInfo;
		if (shooterBaseInfo != null)
		{
			shooterAddStat.InitData(shooterBaseInfo);
		}
	}

	public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType()
	{
		return MAFIA.BATTLE_OBJECT_TYPE.SHOOTER;
	}

	/// <summary>
	/// Puts the avatar under this shooter and binds its animator, its hit boxes (made once by its
	/// hit box generator) and the aim rotator. A different avatar replaces the old one.
	/// </summary>
	public virtual void ChangeAvatar(GameObject avatar)
	{
		if (avata != null && avata != avatar)
		{
			Destroy(avata);
		}

		avata = avatar;
		if (avatar == null)
		{
			return;
		}

		avatar.transform.parent = transform;
		avatar.transform.InitLocalTransform();
		mafiaAnimator = avatar.GetComponentInChildren<MafiaShooterBaseAnimator>();

		MafiaCharacterHitboxGenerator hitboxGenerator = avatar.GetComponentInChildren<MafiaCharacterHitboxGenerator>();
		if (hitboxGenerator != null && avatar.GetComponentInChildren<HitBox>(true) == null)
		{
			hitboxGenerator.GenerateHitBox(this);
		}
		CreateHealthSystem();

		aimRotator = avatar.GetComponent<ShooterAimDirectionRotator>();
		if (aimRotator == null)
		{
			aimRotator = avatar.AddComponent<ShooterAimDirectionRotator>();
		}
		aimRotator.Init(this);
	}

	/// <summary>
	/// Needs the avatar and the AI. A shooter nobody controls yet gets an AI input controller and
	/// a ray hit checker; the local user's controller takes over when the battle has loaded. The
	/// guns are made once, from shooterBaseInfo.
	/// </summary>
	public override void Init()
	{
		base.Init();
		_dying = false;

		if (shooterCommander != null)
		{
			shooterCommander.InitData(this);
		}

		if (hitChecker == null)
		{
			hitChecker = GetComponentInChildren<HitChecker>();
		}
		if (hitChecker == null)
		{
			hitChecker = gameObject.AddComponent<RayHitChecker>();
		}

		if (inputController == null)
		{
			gameObject.AddComponent<AIInputController>().SetControlledShooter(this, false);
		}

		if (gunManager.GunCount == 0 && shooterBaseInfo != null && shooterBaseInfo.gunInfos != null)
		{
			gunManager.CreateGuns(shooterBaseInfo.gunInfos, this);
			foreach (GunBase gun in new List<GunBase>(gunManager.guns.Values))
			{
				gun.CreateDualGun();
			}
		}

		gunManager.Init();
	}

	public override void OnReady()
	{
		base.OnReady();
		gunManager.Ready();
	}

	public override void OnStartBattle()
	{
		base.OnStartBattle();
		headShotCounter.Init();
	}

	public override void OnEndBattle()
	{
		base.OnEndBattle();
		gunManager.End();
		gunManager.OnEndBattle();
	}

	public override void Update()
	{
		base.Update();
		headShotCounter.Update(Time.deltaTime);
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();
		velcoityChecker.FixedUpdate(transform.position);
	}

	/// <summary>
	/// Stops firing and the AI and plays the death; a second call does nothing until Init.
	/// </summary>
	public override void Die()
	{
		if (_dying)
		{
			return;
		}
		_dying = true;

		gunManager.End();

		if (commander != null)
		{
			this.cmd_Shooter_Die();
		}

		if (mafiaAnimator != null)
		{
			mafiaAnimator.Die();
		}

		if (AI != null)
		{
			AI.Enable(false);
		}
	}

	public override void OnDie()
	{
		Die();
		base.OnDie();
	}

	public override void OnDamage(bool isBigDamage)
	{
		if (mafiaAnimator != null)
		{
			if (isBigDamage)
			{
				mafiaAnimator.BigDamage();
			}
			else
			{
				mafiaAnimator.Damage();
			}
		}

		base.OnDamage(isBigDamage);
	}

	/// <summary>
	/// A critical hit or a knock-back effect: the shooter is knocked back, with the sound of a big
	/// hit.
	/// </summary>
	public void OnKnockBack()
	{
		if (mafiaAnimator != null && mafiaAnimator.animator != null)
		{
			mafiaAnimator.StartKnockBack();
		}

		base.OnDamage(true);
	}

	/// <summary>
	/// On a win: the shooter stops firing, stands up and cheers.
	/// </summary>
	public void celebrate()
	{
		gunManager.End();

		if (commander != null)
		{
			this.cmd_Shooter_Stand(true);
		}

		MafiaCharacterAnimator characterAnimator = mafiaAnimator as MafiaCharacterAnimator;
		if (characterAnimator != null)
		{
			characterAnimator.PlayLevelUp();
		}
	}

	public void Crouch()
	{
		crouched = true;
		if (mafiaAnimator != null)
		{
			mafiaAnimator.Crouch();
		}
	}

	public void OnCrouchEnd()
	{
		if (mafiaAnimator != null)
		{
			mafiaAnimator.CrouchEnd();
		}
	}

	public void Uncrouch()
	{
		crouched = false;
		if (mafiaAnimator != null)
		{
			mafiaAnimator.Uncrouch();
		}
	}

	public void OnUncrouchEnd()
	{
		if (mafiaAnimator != null)
		{
			mafiaAnimator.UncrouchEnd();
		}
	}

	public void SetBack(bool back)
	{
		if (mafiaAnimator != null)
		{
			mafiaAnimator.SetBack(back);
		}
	}

	public void Zoom(bool enable)
	{
		if (mafiaAnimator != null && mafiaAnimator.animator != null)
		{
			mafiaAnimator.Zoom(enable);
		}

		if (inputController != null)
		{
			inputController.Zoom(enable);
		}
	}

	public void StartCharging(float duration)
	{
		if (inputController != null)
		{
			inputController.StartCharging(duration);
		}
	}

	public void EndCharging()
	{
		if (inputController != null)
		{
			inputController.EndCharging();
		}
	}

	/// <summary>
	/// The core is the hit box with the highest damage ratio (the head), else the head bone.
	/// </summary>
	public override Transform GetTargetCoreTranform()
	{
		HitBox coreHitBox = (health != null) ? health.GetCoreHitBox() : null;
		if (coreHitBox != null)
		{
			return coreHitBox.transform;
		}

		if (mafiaAnimator != null && mafiaAnimator.headBone != null)
		{
			return mafiaAnimator.headBone;
		}

		return transform;
	}

	public override Transform GetTargetTranform(MAFIA.UNIT_TRANSFORM_TYPE type)
	{
		switch (type)
		{
			case MAFIA.UNIT_TRANSFORM_TYPE.UNIT_CORE:
				return GetTargetCoreTranform();
			case MAFIA.UNIT_TRANSFORM_TYPE.UNIT_BODY:
				if (mafiaAnimator != null && mafiaAnimator.spineBone != null)
				{
					return mafiaAnimator.spineBone;
				}
				return transform;
		}
		return null;
	}
}
