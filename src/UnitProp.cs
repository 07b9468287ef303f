/*
 * Unit subclass for destructible props, carrying prop info, a model slot, an HP bar anchor and a
 * break effect. GenHitBox runs the setup in order: it generates hit boxes, creates the health
 * system so it binds them, builds the HP bar filled to the prop's max HP, and puts the object on
 * its team's layer. Die plays the break effect and calls dieCallback. It then turns off the hit
 * box colliders and hides the bar before breaking or hiding the model.
 */
using UnityEngine;
using System;

public class UnitProp : Unit {
	public cPropInfo propInfo;

    public Transform childModelPos;
	public Transform HpPos;
    public MafiaPropAnimator animator;
    public ObjectSelector objSelector;
    public PropEffectSet brokenEffect;

    public Action dieCallback;

	public override void SetInfo(cUnitBaseInfo info) {
		base.SetInfo(info);
		// propInfo is null when info is not a cPropInfo, and _CreateHPbar reads maxHP from it.
		this.propInfo = info as cPropInfo;
	}

	public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType() {
		return MAFIA.BATTLE_OBJECT_TYPE.UNITPROP;
	}

    protected override void Awake()
    {
        base.Awake();
        objSelector = this.gameObject.AddComponent<ObjectSelector>();
    }

	public void GenHitBox() {
		DefaultHitboxGenerator default_hit_boxes = gameObject.GetComponentInChildren<DefaultHitboxGenerator>();
		// Hit boxes have to exist before CreateHealthSystem rebinds them.
		if(default_hit_boxes) {
			default_hit_boxes.GenerateHitBox(this);
		}

		CreateHealthSystem();

		// HP바 생성
		this._CreateHPbar();
		
		// Requires player to be set; teams other than ENEMY and FRIENDLY keep their current layer.
		_SetLayer(player.playerInfo.playerData.team);
	}

    public void SetObject(GameObject obj)
    {
        if (obj != null)
        {
            obj.transform.parent = childModelPos.transform;
        }
    }

	void _SetLayer(MAFIA.BATTLE_TEAM team)
	{
		if(team == MAFIA.BATTLE_TEAM.ENEMY) {
			PluginUtil.SetLayerRecursive(this.gameObject, LayerMask.NameToLayer("Enemy"));
		}
		else if(team == MAFIA.BATTLE_TEAM.FRIENDLY) {
			PluginUtil.SetLayerRecursive(this.gameObject, LayerMask.NameToLayer("Friendly"));
		}
	}

	void _CreateHPbar() {
		var hpGauge = HpPos.GetComponentInChildren<MafiaHPGauge>();
        // There are three cases. With no owner and no gauge under HpPos, a standalone gauge is
        // created. With an owner but no gauge, the owner's UI controller creates one. An existing
        // gauge is registered with the owner's UI controller and moved under HpPos.
        if (player == null && hpGauge == null)
        {
            hpGauge = Singleton<ItemManager>.Instance.CreateHpGauge(GetBattleObjectType());
            hpGauge.transform.parent = HpPos.transform;
            hpGauge.transform.InitLocalTransform();
        }
        else if (hpGauge == null)
        {
            hpGauge = player.UIController.CreateHPBar(unitBaseInfo.nUnitId, GetBattleObjectType(), null).hpGauge;
            hpGauge.transform.parent = HpPos.transform;
            hpGauge.transform.InitLocalTransform();
        }
        else
        {
            player.UIController.AddHpBar(unitBaseInfo.nUnitId, hpGauge, null);
            hpGauge.transform.parent = HpPos.transform;
        }

		// A prop starts at full HP with no regeneration.
		if(health != null) {
			health.hpGauge = hpGauge;
			health.maxHP = propInfo.maxHP;
			health.currentHP = propInfo.maxHP;
			health.recoveryRatio = 0.0f;
			health.recover       = 0.0f;
			health.recoveryStartTime = 0.0f;
		}
    }
	
	public override void OnStartBattle() {
	}
	
    public override void Die()
    {
        if (brokenEffect != null)
            brokenEffect.Effect();
                
		// dieCallback must be assigned before Die runs.
		dieCallback();

        // Disabling the colliders stops the broken prop from taking further hits.
        for (int i = 0; i < health.hitBoxes.Count; i++)
        {
            Collider col = health.hitBoxes[i].gameObject.GetComponent<Collider>();
            col.enabled = false;
        }

        HpPos.gameObject.SetActive(false);
        // With an animator, the object stays active so the break animation can play; without one,
        // the whole object is hidden.
        if (animator != null)
            animator.BreakAnimation();
        else
            gameObject.SetActive(false);
    }

	public override void OnDie() {
		base.OnDie();
	}
}
