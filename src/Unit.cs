/*
 * Base class for battle units: it ties a unit to its owning player, base info, AI, health, and
 * status-effect and skill holders, and offers virtual hooks for each battle phase. Awake creates
 * the status-effect holder and then the skill holder as children, and the player property pushes
 * the owner into both. The battle flow calls InitBattle to activate the holders, OnStart to load
 * skills from unitBaseInfo, OnStartBattle to ready the AI and OnEndBattle to switch things off.
 * OnDie and Disable share one shutdown path that stops the AI, notifies health and disables the
 * object.
 */
using UnityEngine;
using System.Collections.Generic;
using MafiaDebug;

public class Unit : BattleObject {
	public BattleLog battleLog;
	public cUnitBaseInfo unitBaseInfo = null;
	public MAFIA.Player OwnerPlayer = null;
	public UnitAI AI = null;
	public HealthSystem health = null;
	public MafiaCharacterAudioBase mafiaAudio;
	public SelectTargetPlayer targetSelecter = null;
	public bool dummyUnit = false;
    public UnitEmitter emitter;

	public MAFIA.Player player {
		get { return OwnerPlayer; }
		// Because the setter updates both holders, assigning the owner after Awake reaches the
		// skill holder as well as the status-effect holder.
		set {
			OwnerPlayer = value;
			if(skillHolder != null) {
				skillHolder.OwnerPlayer = OwnerPlayer;
			}
			if(SEHolder != null) {
				SEHolder.OwnerPlayer = OwnerPlayer;
			}
		}
	}
    public override BattleObjectIdSet GetIDs()
    {
        // Requires player with its playerInfo and unitBaseInfo to be set; a unit always reports
        // gun_id 0.
        return  new BattleObjectIdSet { player_id = player.playerInfo.playerData.player_id, unit_id = unitBaseInfo.nUnitId, gun_id = 0 };
    }
	protected override void Awake() {
		base.Awake();
		this.AddInitComponent();
	}
	
	/// <summary>
	/// Links gauge and health both ways; hpGauge and isLocalUser are set before InitHPGauge runs,
	/// so the gauge is initialised with them.
	/// </summary>
	public virtual void SetHPGauge(MafiaHPGauge gauge, bool isLocal) {
		health.hpGauge = gauge;
		health.hpGauge.isLocalUser = isLocal;
		health.InitHPGauge();
		gauge.OwnerHealthSystem = health;
	}
    public void SetLayer()
    {
        // Without an owner there is no team, so the layers are left unchanged.
        if (OwnerPlayer == null)
        {
            return;
        }

        Transform[] objs = GetComponentsInChildren<Transform>();
        for (int revCnt = 0; revCnt < objs.Length; revCnt++)
        {
            // Objects on any of these six special layers keep their layer. Every other object in
            // the hierarchy, including this one, moves to the owner's team layer.
            if (objs[revCnt].gameObject.layer != LayerMask.NameToLayer("Ignore Raycast") && objs[revCnt].gameObject.layer != LayerMask.NameToLayer("TouchObject") &&
                objs[revCnt].gameObject.layer != LayerMask.NameToLayer("BulletBoard") && objs[revCnt].gameObject.layer != LayerMask.NameToLayer("Trigger") &&
			objs[revCnt].gameObject.layer != LayerMask.NameToLayer("GlobalProjectorLayer") && objs[revCnt].gameObject.layer != LayerMask.NameToLayer("SelectTargetLayer"))
            {
                objs[revCnt].gameObject.layer = LayerMask.NameToLayer(Singleton<BattlePlayerManager>.Instance.GetTeamLayerName(OwnerPlayer.playerInfo.playerData.teamNum));
            }
        }
    }
    
    public void AddInitComponent()
    {
		// The status-effect holder is created first because the skill holder below takes a
		// reference to it; each holder is created only when missing.
		if(SEHolder == null)
		{
			GameObject newObj = new GameObject(typeof(mfStatusEffectHolder).ToString());
			SEHolder = newObj.AddComponent<mfStatusEffectHolder>();
            SEHolder.transform.parent = this.transform;
            SEHolder.OwnerPlayer = player;
			SEHolder.OwnerBattleObject = this;
		}

		if(skillHolder == null)
		{
			GameObject newObj = new GameObject(typeof(mfSkillHolder).ToString());
			skillHolder = newObj.AddComponent<mfSkillHolder>();
            skillHolder.transform.parent = this.transform;
			skillHolder.SEHolder = SEHolder;
		}
    }

	void OnDisable() {
		// Cancels every pending Invoke on this component, so none of them fires while the unit is
		// disabled.
		CancelInvoke();
	}

	public virtual void SetInfo(cUnitBaseInfo info) {
		unitBaseInfo = info;
	}

	// 지정된 BT로 AI 생성
	public void SetAI(string BehaviourTreePrefab, bool overwrite) {
		// An existing AI is kept unless overwrite is true; otherwise the old AI object is
		// destroyed before the new one is built.
		if(AI == null || overwrite) {
			_ResetAI();

			AI = UnitAI.CreateAI(0, BehaviourTreePrefab) as UnitAI;
			AI.SetOwner(this);
			AI.AIObj.AI.Body = gameObject;
			AI.transform.parent = this.transform;
			AI.Init();
			// The new AI starts disabled, and OnStartBattle later calls Ready on it.
			AI.Enable(false);
		}
	}

	// 지정된 타입의 AI 생성
	public void SetAI(MAFIA.UNIT_AI_TYPE AIType, bool overwrite) {
		// Same steps as the behaviour-tree overload, but the AI is chosen by its numeric type.
		if(AI == null || overwrite) {
			_ResetAI();

			AI = UnitAI.CreateAI((int)AIType) as UnitAI;
			AI.SetOwner(this);
			AI.AIObj.AI.Body = gameObject;
			AI.transform.parent = this.transform;
			AI.Init();
			AI.Enable(false);
		}
	}

	public void SetTargetSelecter() {
	}

	public virtual Transform GetTargetCoreTranform() {
		return null;
	}

	public virtual Transform GetTargetTranform(MAFIA.UNIT_TRANSFORM_TYPE type) {
		return null;
	}

	public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType() {
		return MAFIA.BATTLE_OBJECT_TYPE.UNIT;
	}

	public virtual void Init() {
		if(AI != null) {
			AI.Enable(false);
		}

		// Caches the first audio component in the hierarchy; OnDamage plays no sound when none is
		// found.
		mafiaAudio = GetComponentInChildren<MafiaCharacterAudioBase>();
	}

	void _InitDamagedFSM() {

	}

	protected void UpdateSkill() {

	}

	// battle ready 상태에 들어가면 실행되는 동작
	public virtual void OnReady() {
	}

	// start battle 상태에 들어가면 실행되는 동작
	public virtual void OnStart() {
		// Needs unitBaseInfo set through SetInfo; skills are added only when the skill holder
		// exists.
		foreach(KeyValuePair<int, cSkillInfo> iter in unitBaseInfo.skills) {
			if(skillHolder != null) {
				skillHolder.AddSkill(iter.Value);
			}
		}
	}

	// 배틀에 들어가자말자 초기화해주고 싶은 것들에 대해
	public virtual void InitBattle() {
		if(skillHolder != null) {
			skillHolder.SetActive(true);
		}
		if(SEHolder != null) {
			SEHolder.SetActive(true);
		}
	}

	// 모든 캐릭터가 배틀 시작 전 stand by(?) 했을 때 배틀 시작과 함께 실행되는 동작
	public virtual void OnStartBattle() {
		if(AI != null) {
			AI.Ready();
		}
	}

	// 배틀 종료 시 실행되는 동작
	public virtual void OnEndBattle() {
		if(skillHolder != null) {
			skillHolder.SetActive(false);
		}
		if(SEHolder != null) {
			SEHolder.SetActive(false);
		}
		if(targetSelecter != null) {
			targetSelecter.SetEnable(false);
		}
	}

	public void CreateHealthSystem() {
		// A HealthSystem already on the object is reused before a new one is added, so repeated
		// calls do not stack components.
		if(health == null) {
			health = GetComponent<HealthSystem>();
		}
		if(health == null) {
			health = gameObject.AddComponent<HealthSystem>();
		}
        // Hit boxes are rebound on every call, so hit boxes generated before this call are picked
        // up.
        health.RebindHitBoxes();
		health.OwnerUnit = this;
		if(player != null) {
			health.OwnerPlayer = player;
		}

		if(emitter != null) {
			emitter.RebindRenderer(this);
		}
	}

	void _ResetAI() {
		if(AI != null) {
			AI.transform.parent = null;
			AI.Enable(false);
            // The old AI is detached and destroyed at once rather than at the end of the frame, so
            // it never coexists with the replacement built right after.
            DestroyImmediate(AI.gameObject);
		}
	}

	public virtual void FixedUpdate() {
	}

	public virtual void Update() {
	}

	public virtual void Die() {
        
    }

	public virtual void OnDie() {
        // The event is sent before the unit is disabled, while it is still active.
        eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.UNIT_EVENT_START, 0f);
		_Disable();
	}

	public virtual void Reset() {

	}

	public virtual void Disable() {
		_Disable();
	}

	public virtual void Deactivate() {
	}

	void _Disable() {
		if(AI != null) {
			AI.Enable(false);
		}

		if(health != null) {
			health.OnDie();
		}

		DisableObject();
	}

	// hp가 0이 아니지만 피격되었을 때 실행되는 곳
	public virtual void OnDamage(bool isBigDamage) {
		if(null != mafiaAudio)
		{
			mafiaAudio.PlayDamageSound();
		}
	}

	public static Unit[] FilterUnit(Unit[] origin, MAFIA.SKILL_TARGET_TYPE target) {
		// Null input returns null. PLAYER keeps every unit, while CAR, SHOOTER and DRIVER keep
		// only units of that type, and any other target type returns an empty array. For example,
		// a car and a shooter filtered with SHOOTER yield just the shooter.
		if(origin == null) {
			return null;
		}
		List<Unit> targetList = new List<Unit>();

		for(int revCnt = 0; revCnt < origin.Length; ++revCnt) {
			if(target == MAFIA.SKILL_TARGET_TYPE.CAR) {
				if(origin[revCnt].GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.CAR) {
					targetList.Add(origin[revCnt]);
				}
			} else if(target == MAFIA.SKILL_TARGET_TYPE.SHOOTER) {
				if(origin[revCnt].GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER) {
					targetList.Add(origin[revCnt]);
				}
			} else if(target == MAFIA.SKILL_TARGET_TYPE.DRIVER) {
				if(origin[revCnt].GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.DRIVER) {
					targetList.Add(origin[revCnt]);
				}
			} else if(target == MAFIA.SKILL_TARGET_TYPE.PLAYER) {
				targetList.Add(origin[revCnt]);
			}
		}

		return targetList.ToArray();
	}

    public bool NeedSendNet()
    {
        return Singleton<BattlePlayerManager>.Instance.NeedSendNet(this);
    }
}
