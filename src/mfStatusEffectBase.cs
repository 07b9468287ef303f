/*
 * A status effect built from one info record. Init stores the record, and SetStatusEffect then
 * creates an action, an optional behaviour, three conditions and two effect sets as children of
 * this object. Each frame UpdateFrame ticks only the start condition until it passes. After that,
 * the update condition switches the action on or off, and the end condition removes the effect
 * through its holder. The icon and crosshair gauge in the owner player's status UI follow this
 * object's enabled state. Time-type conditions report their progress here through
 * RemainConditionTime.
 */
using UnityEngine;
using MafiaDebug;
using MafiaPacket;
using MAFIA;
using Singleton;

public class mfStatusEffectBase : MonoBehaviour
{
	//----------------------------------------
	//Condition
	//----------------------------------------
	public bool overlapRenewal = true;

	[SerializeField]
	public cSatausEffectInfo info;
	public mfStatusEffectHolder OwnerSEHolder;

	/// <summary>
	/// Stays false until the start condition first passes, and it gates the update and end checks
	/// in UpdateFrame.
	/// </summary>
	bool canAction = false;
	public mfStatusEffectAction action;
	public mfStatusEffectCondition startCondition;
	public mfStatusEffectCondition updateCondition;
	public mfStatusEffectCondition endCondition;

	public BattleObjectEffectSet effect;
	public BattleObjectEffectSet actionEffect;

	BaseStatusEffectIcon _Icon;
	/// <summary>
	/// Records that this effect turned the crosshair gauge on, so RemainConditionTime feeds the
	/// gauge only then.
	/// </summary>
	bool _activateAimGauage;

	public uint getId
	{
		get
		{
			return info.SEId;
		}
	}

	public BaseStatusEffectIcon getIcon
	{
		get
		{
			return _Icon;
		}
	}

	void OnEnable()
	{
		// OwnerSEHolder is null before setup, so enabling an unattached effect touches no UI.
		if (OwnerSEHolder == null) return;
		
		EnableIcon(true);
	}

	void OnDisable()
	{
		if (OwnerSEHolder == null) return;
		
		EnableIcon(false);
	}

	public void CreateIcon()
	{
		EnableIcon(true);

		if (OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI != null)
		{
			// The description is added only while the object is active, and only for a player
			// whose playerData.controlledTarget is set.
			if (!gameObject.activeInHierarchy)
				return;

			if (OwnerSEHolder.OwnerPlayer.playerInfo.playerData.controlledTarget)
				OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI.AddStatusEffectDesc(info.SEId);
		}
	}

	public void EnableIcon(bool enable)
	{
		// Showing is refused while inactive in the hierarchy, but hiding still proceeds, so
		// OnDisable always removes the icon.
		if(!gameObject.activeInHierarchy && enable)
			return;

		if (OwnerSEHolder.OwnerPlayer.UIController != null && OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI != null)
		{
			// The null check on _Icon means repeated EnableIcon(true) calls keep the first icon
			// instead of adding another.
			if (enable && _Icon == null)
			{
				_Icon = OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI.AddStatusEffectIcon(info.SEId);

				if (_Icon != null)
				{
					MafiaDebug.Debug.Log("[Icon]", string.Format("Add Icon {0}",_Icon.id));
				}
			}
			else if (!enable && _Icon != null)
			{
				if (_Icon != null)
				{
					MafiaDebug.Debug.Log("[Icon]", string.Format("Remove Icon {0}",_Icon.id));
				}
				
				OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI.RemoveStatusEffectIcon(_Icon);
				_Icon = null;
			}

			// Gauge toggling does not depend on _Icon; it runs on every call for effects whose
			// info sets CrossHairIndicator.
			if (enable && info.CrossHairIndicator)
			{
				OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI.EnableStatusEffectGauge(true);
				_activateAimGauage = true;
			}
			else if (!enable && info.CrossHairIndicator)
			{
				OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI.EnableStatusEffectGauge(false);
				_activateAimGauage = false;
			}
		}
	}

	public void SetActive(bool value)
	{
		// Comparing activeSelf first means OnEnable and OnDisable, and so the icon changes, fire
		// only on a real change.
		if(gameObject.activeSelf != value)
			gameObject.SetActive(value);
	}

    public void Init(cSatausEffectInfo SEData)
    {
        info = SEData;
        // info is assigned before building because a condition's SetActive reads
        // OwnerstatusEffect.info.
        SetStatusEffect(SEData);
    }

    public void EraseMe()
    {
        if(OwnerSEHolder != null)
            OwnerSEHolder.DeleteStatusEffect(this);
    }

    public void SetStatusEffect(cSatausEffectInfo data)
    {
        // The action must be created first, because the behaviour and actionEffect are both
        // parented under action.transform.
        _CreateStatusEffectAction(data.action);
		_CreateStatusEffectActionBehaviour(data.statusEffectBehaviourName);
		_CreateStatusEffectCondition(data.startCondition, data.updateCondition, data.endCondition);
        _CreateStatusEffectEffect(data);
        _CreateStatusEffectActionEffect(data);
    }

    //Condition EnterState
    public void StartStatusEffect()
    {
        // Only the start condition is switched on here; the update and end conditions stay
        // inactive until it passes.
        if(startCondition == null) return;

		startCondition.SetActive(true);
    }

    public void UpdateFrame(float dt)
    {
        // The switch happens once per activation: the start condition goes off, and the update and
        // end conditions come on together.
        if (canAction == false && startCondition != null && startCondition.CheckCondition())
        {
            canAction = true;
            startCondition.SetActive(false);
            updateCondition.SetActive(true);
            endCondition.SetActive(true);
        }

		if (canAction)
		{
			// The action is re-enabled or disabled every frame to match the update condition's
			// current result.
			if (updateCondition != null && updateCondition.CheckCondition())
			{
				action.SetActive(true);
			}
			else
			{
				action.SetActive(false);
			}

			// Removal is handed to the holder, and the ticks below still run for the rest of this
			// frame.
			if (endCondition != null && endCondition.CheckCondition())
			{
				canAction = false;
				EraseMe();
			}
		}

		// Ticks run after the checks, so each check above sees the state left by the previous
		// frame's tick.
		if (startCondition != null)
		{
			startCondition.UpdateFrame(dt);
		}
		
		if (updateCondition != null)
		{
			updateCondition.UpdateFrame(dt);
		}
		
		if (action != null)
		{
			action.UpdateFrame(dt);
		}
		
		if (endCondition != null)
		{
			endCondition.UpdateFrame(dt);
		}
    }

	public void ForceUpdate()
	{
		if (action != null)
		{
			action.ForceUpdate();
		}
	}

    void _CreateStatusEffectAction(sSEActionInfo actionData)
    {
        // If the factory returns something other than an mfStatusEffectAction, the cast gives null
        // and no action is built.
        mfStatusEffectAction se = Singleton<ItemManager>.Instance.CreateStatusEffectAction() as mfStatusEffectAction;
        if (se != null)
        {
            se.actor = OwnerSEHolder.OwnerBattleObject;
            se.transform.parent = transform;
            se.CreateSEAction(this, actionData);
            action = se;
            action.OwnerstatusEffect = this;
            action.gameObject.name = "SE_Action";
            action.SetActive(false);
            // Placing actionEffect under the action makes it follow the action's active state in
            // the hierarchy.
            actionEffect.transform.parent = action.transform;
        }
    }

	void _CreateStatusEffectActionBehaviour(string behaviourName)
    {
		if(string.IsNullOrEmpty(behaviourName))
			return;

		GameObject _behaviourPrefab;
		mfSEActionBehaviourBase _behaviour;
		bool prefabActiveOrigin;

		_behaviourPrefab = Singleton<ItemManager>.Instance.CreateStatusEffectBehaviourPrefab(behaviourName);
		// The prefab is briefly deactivated so the instance starts inactive and is switched on
		// only after OwnerSE is set. The prefab's own state is restored at the end.
		prefabActiveOrigin = _behaviourPrefab.activeSelf;
		if(prefabActiveOrigin)
			_behaviourPrefab.SetActive(false);

		_behaviour = _behaviourPrefab.GetComponent<mfSEActionBehaviourBase>();
		if (_behaviour != null)
		{
			_behaviour = Instantiate<GameObject>(_behaviourPrefab).GetComponent<mfSEActionBehaviourBase>();

			_behaviour.transform.parent = action.transform;
			_behaviour.OwnerSE = this;
			_behaviour.gameObject.SetActive(true);

			if(action!=null)
			{
				action.OwnerstatusEffect = this;
				action.behaviour = _behaviour;
			}
		}

		if(prefabActiveOrigin)
			_behaviourPrefab.SetActive(prefabActiveOrigin);
    }

    void _CreateStatusEffectEffect(cSatausEffectInfo data)
    {
        effect.SetActor(OwnerSEHolder.OwnerBattleObject);
        // Up to three effect prefabs are added, and empty or null names are skipped.
        if (!string.IsNullOrEmpty(data.EffectPrefab01))
            effect.Add(data.EffectPrefab01);
        if (!string.IsNullOrEmpty(data.EffectPrefab02))
            effect.Add(data.EffectPrefab02);
        if (!string.IsNullOrEmpty(data.EffectPrefab03))
            effect.Add(data.EffectPrefab03);
    }

    void _CreateStatusEffectActionEffect(cSatausEffectInfo data)
    {
        actionEffect.SetActor(OwnerSEHolder.OwnerBattleObject);
        if (!string.IsNullOrEmpty(data.ActionEffectPrefab01))
            actionEffect.Add(data.ActionEffectPrefab01);
        if (!string.IsNullOrEmpty(data.ActionEffectPrefab02))
            actionEffect.Add(data.ActionEffectPrefab02);
        if (!string.IsNullOrEmpty(data.ActionEffectPrefab03))
            actionEffect.Add(data.ActionEffectPrefab03);
    }

    //  Condition

    void _CreateStatusEffectCondition(sSEConditionInfo startConditionInfo, sSEConditionInfo updateConditionInfo, sSEConditionInfo endConditionInfo)
    {
        // Each condition is built by the single-info overload below, under this object and
        // inactive.
        startCondition = _CreateStatusEffectCondition(startConditionInfo);
        updateCondition = _CreateStatusEffectCondition(updateConditionInfo);
        endCondition = _CreateStatusEffectCondition(endConditionInfo);

        startCondition.OwnerstatusEffect = this;
        updateCondition.OwnerstatusEffect = this;
        endCondition.OwnerstatusEffect = this;

        startCondition.gameObject.name = "SE_Condition_Start";
        updateCondition.gameObject.name = "SE_Condition_Update";
        endCondition.gameObject.name = "SE_Condition_End";
    }

    mfStatusEffectCondition _CreateStatusEffectCondition(sSEConditionInfo info)
    {
        mfStatusEffectCondition sec = Singleton<ItemManager>.Instance.CreateStatusEffectCondtition() as mfStatusEffectCondition;
        if (sec != null)
        {
            sec.actor = OwnerSEHolder.OwnerBattleObject;
            sec.CreateSECondition(info, OwnerSEHolder);
            sec.OwnerstatusEffect = this;
            sec.transform.parent = transform;
            sec.SetActive(false);
        }

        return sec;
    }

    /// <summary>
    /// Update the remaining objects with an estimated remaining time.
    /// </summary>
    /// <param name="ratio">The ratio of the remaining time. (1.0 is maximum ratio)</param>
    /// <param name="remainTime">The estimated remaining time. (unit : second)</param>
    public void RemainConditionTime(float ratio, float remainTime)
    {
		if (_Icon != null && _Icon.isActiveAndEnabled)
		{
			// The icon gauge gets the remaining ratio, with 1.0 meaning full time left.
			_Icon.SetStatusEffectGauge(ratio);
		}

		// The crosshair gauge gets the elapsed fraction. For example, ratio 0.25 with 3 s left
		// passes 0.75 and 3. Exact 0 and 1 are not sent.
		if (_activateAimGauage && ratio > 0 && ratio < 1)
            OwnerSEHolder.OwnerPlayer.UIController.statusEffectUI.SetStatusEffectGaugeParam(1f - ratio, remainTime);
    }

    public static StatusEffectTarget GetConvertData(BattleObject obj, int SEId)
    {
        // A null obj returns a default target. For a gun, the gun id comes from gunInfo, and the
        // player and unit come from the gun's owning shooter. Any other object gives gun_idx 0 and
        // the unit found by BattleObject.GetUnit.
        StatusEffectTarget target = new StatusEffectTarget();
        if (obj == null) return target;

        if (obj.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            BulletGun gun = obj as BulletGun;
            ShooterBase shooter = gun.Owner;
            target.gun_idx = (int)gun.gunInfo.ID;
            target.player_id = shooter.player.playerInfo.playerData.player_id;
            target.unit_id = shooter.unitBaseInfo.nUnitId;
            target.statueEffectId = SEId;
        }
        else
        {
            Unit unit = BattleObject.GetUnit(obj);
            target.gun_idx = 0;
            target.player_id = unit.player.playerInfo.playerData.player_id;
            target.unit_id = unit.unitBaseInfo.nUnitId;
            target.statueEffectId = SEId;
        }

        return target;
    }

	public static int GetNextSEId(NEXT_SE_SLOT slot, mfStatusEffectBase SE)
	{
		// The five slots map to nextSEId01 through nextSEId05, and any other slot value returns 0.
		if (slot == NEXT_SE_SLOT.NEXTSLOT01)
			return (int)SE.info.nextSEId01;
		else if (slot == NEXT_SE_SLOT.NEXTSLOT02)
			return (int)SE.info.nextSEId02;
		else if (slot == NEXT_SE_SLOT.NEXTSLOT03)
			return (int)SE.info.nextSEId03;
		else if (slot == NEXT_SE_SLOT.NEXTSLOT04)
			return (int)SE.info.nextSEId04;
		else if (slot == NEXT_SE_SLOT.NEXTSLOT05)
			return (int)SE.info.nextSEId05;

		return 0;
	}

	public void Overlap()
	{
		// Overlap reaches the action only when overlapRenewal is false.
		if (!overlapRenewal && action != null)
		{
			action.Overlap();
		}
	}
}
