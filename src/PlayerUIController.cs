/*
 * Manages the HP gauges shown for one Player. Unbound gauges wait in hpGaugeList and are found by
 * gauge type; once bound to a unit id they move into hpGauges, which the show, hide and lookup
 * methods use. RegistHpGauge and CreateHPBar either reuse an unbound gauge of the matching type or
 * create one, and the activate methods show gauges and register them with the in-game UI. In PvP
 * battles, Awake empties the unbound list, and CreateHPBar points car and shooter entries at the
 * shared enemy gauges of the in-game HP UI.
 */
using UnityEngine;
using System.Collections.Generic;
using MafiaPacket;
using MafiaDebug;
using MAFIA;

public class PlayerUIController : MonoBehaviour
{
    public StatusEffectIconManager statusEffectUI;
    public Emoji emoji;

    Player ownerPlayer;

    public Dictionary<int,HPGaugeElement> hpGauges = new Dictionary<int, HPGaugeElement>();
    public List<HPGaugeElement> hpGaugeList = new List<HPGaugeElement>();

    void Awake()
    {
        // Player must be on the same GameObject, or ownerPlayer stays null.
        ownerPlayer = GetComponent<Player>();
        if(Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.IsPvpBattle())
        {
            _HideAll();
            // After hiding, the pre-placed gauges are dropped from the list so PvP never reuses
            // them.
            hpGaugeList.Clear();
        }
    }
	/// <summary>
	/// Driver gauges are hidden by default; pass false to show them too.
	/// </summary>
	public void ActivateUIAll(bool excludeDrvier = true)
	{
		_ActivateUI (true,excludeDrvier);
	}

    public void ActivateUI(int unitId, bool actibate)
    {
        if (hpGauges.ContainsKey(unitId))
        {
            HPGaugeElement gauge = hpGauges[unitId];

            gauge.hpGauge.gameObject.SetActive(actibate);

            // An unknown unitId does nothing. A known one is registered with the in-game UI only
            // once per unit.
            if(!(Singleton.Singleton<GameManager>.Instance.inGameUI.IsInHpUI(unitId)))
            {
                HpUISet set = new HpUISet(true, gauge);
                Singleton.Singleton<GameManager>.Instance.inGameUI.AddHpUI(unitId, set); 
            }
        }
    }
	
    public void Enable()
    {
        _HideAll();
    }

    public void Disable()
    {
        _HideAll();
    }

    void _HideAll()
    {
        for(int i = 0; i < hpGaugeList.Count; i++)
        {
            hpGaugeList[i].hpGauge.gameObject.SetActive(false);
        }

        // Gauges in both collections are hidden, whether bound or not.
        foreach (KeyValuePair<int, HPGaugeElement> item in hpGauges)
        {
            item.Value.hpGauge.gameObject.SetActive(false);
        }
    }

    void _ActivateUI(bool show,bool excludeDrvier)
    {
        foreach (KeyValuePair<int, HPGaugeElement> item in hpGauges)
        {
			if(excludeDrvier && item.Value.hpGauge.gaugeType == HP_GAUGE_TYPE.DRIVER_HP_GAUGE)
			{
				item.Value.hpGauge.gameObject.SetActive(false);
			}
			else
			{
				item.Value.hpGauge.gameObject.SetActive(true);
			}

                // Unlike ActivateUI, this registers every bound gauge with the in-game UI on each
                // call without checking IsInHpUI, including hidden driver gauges.
                Singleton.Singleton<GameManager>.Instance.inGameUI.AddHpUI(item.Value.unitId, new HpUISet(true, item.Value));
        }
    }
	
    public MafiaHPGauge GetHpGauge(CharType type)
    {
        HP_GAUGE_TYPE guageType = mfTypeConverter.ConvertHpGaugeType(type);
        // Unbound gauges are searched first, then the bound ones. When several bound gauges share
        // a type, Dictionary enumeration order decides which one is returned, and null comes back
        // when none match.
        HPGaugeElement element = hpGaugeList.Find(o => o.hpGauge.gaugeType == guageType);
        if (element != null)
        {
            return element.hpGauge;
        }

        foreach (KeyValuePair<int, HPGaugeElement> item in hpGauges)
        {
            if (item.Value.hpGauge.gaugeType == guageType)
            {
                return item.Value.hpGauge;
            }
        }
        
        return null;
    }

	public PositionFollow GetHpPosition(CharType type)
	{
		HP_GAUGE_TYPE guageType = mfTypeConverter.ConvertHpGaugeType(type);
		HPGaugeElement element = hpGaugeList.Find(o => o.hpGauge.gaugeType == guageType);
		
		if(element != null)
		{
			return element.positionFollow;
		}
		
		foreach(KeyValuePair<int, HPGaugeElement> item in hpGauges)
		{
			if(item.Value.hpGauge.gaugeType == guageType)
			{
				return item.Value.positionFollow;
			}
		}
		
		return null;
		
	}

	public PositionFollow GetHpPosition(int unitId)
	{
		if(hpGauges.ContainsKey(unitId))
		{
			return hpGauges[unitId].positionFollow;
		}
		return null;
	}

	public MafiaHPGauge RegistHpGauge(CharType type, int unitId)
	{
		HP_GAUGE_TYPE guageType = mfTypeConverter.ConvertHpGaugeType(type);
		HPGaugeElement element = hpGaugeList.Find(o => o.hpGauge.gaugeType == guageType);
		
		// The check uses the gauge's old unitId, before rebinding. For example, an unbound gauge
		// still holding id 0 is reused only if no gauge is bound to 0; otherwise CreateHPBar makes
		// a new bar with no position follower.
		if(element != null && !hpGauges.ContainsKey(element.unitId))
		{
			element.unitId = unitId;
			hpGaugeList.Remove(element);
			_AddGauge(element);
		}
		else
		{
			BATTLE_OBJECT_TYPE charType = mfTypeConverter.ConvertUnitType(type);
			element = CreateHPBar(unitId, charType, null);
		}
		return element.hpGauge;
	}

    HPGaugeElement _FindHpGauge(BATTLE_OBJECT_TYPE type)
    {
        HP_GAUGE_TYPE guageType = mfTypeConverter.ConvertHpGaugeType(type);
        HPGaugeElement element = null;
		element = hpGaugeList.Find(o => o.hpGauge.gaugeType == guageType);
		// When no gauge matches, removing null leaves the list unchanged.
		hpGaugeList.Remove(element);
		return element;
    }

    void _AddGauge(HPGaugeElement element)
    {
        // The first gauge bound to a unit id wins, and later ones are ignored.
        if (hpGauges.ContainsKey(element.unitId))
            return;

        hpGauges.Add(element.unitId, element);
    }

	public MafiaHPGauge GetHpBar(int unitID)
    {
        if(hpGauges.ContainsKey(unitID))
        {
            return hpGauges[unitID].hpGauge;
        }
        return null;
    }  

    public void AddHpBar(int UnitId, MafiaHPGauge gauge, PositionFollow follow)
    {
        HPGaugeElement element = new HPGaugeElement();
        element.positionFollow = follow;
        element.hpGauge = gauge;
        element.unitId = UnitId;
        _AddGauge(element);
    }

    public HPGaugeElement CreateHPBar(int UnitId, BATTLE_OBJECT_TYPE type, TransFormOffset t)
    {
        HPGaugeElement element = null;
        // In PvP, car and shooter entries share the in-game UI's enemy gauges, which stay null
        // when that UI is absent. Any other type returns an unbound element with a null gauge.
        if(Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.IsPvpBattle())
        {
            element = new HPGaugeElement();
            if (type == BATTLE_OBJECT_TYPE.CAR)
            {
                if(Singleton.Singleton<GameManager>.Instance.inGameUI.hpUI != null)
                {
                    element.hpGauge = Singleton.Singleton<GameManager>.Instance.inGameUI.hpUI.pvpHP.enemyHP.carHPGauge;
                }
            }
            else if(type == BATTLE_OBJECT_TYPE.SHOOTER)
            {
                if (Singleton.Singleton<GameManager>.Instance.inGameUI.hpUI != null)
                {
                    element.hpGauge = Singleton.Singleton<GameManager>.Instance.inGameUI.hpUI.pvpHP.enemyHP.shooterHPGauge;
                }
            }
            else
            {
                element.unitId = UnitId;
                element.hpGauge = null;
                return element;
            }
        }
        else
        {
            // Outside PvP, an unbound gauge of this type is taken from the list. Otherwise a
            // prefab named after the gauge type is loaded from the ui__battle bundle and
            // instantiated.
            element = _FindHpGauge(type);

            HP_GAUGE_TYPE guageType = mfTypeConverter.ConvertHpGaugeType(type);

            if (element == null)
            {
                element = new HPGaugeElement();
                GameObject prefab = null;
                GameObject load = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("ui__battle", guageType.ToString());
                prefab = (GameObject)GameObject.Instantiate(load);
                MafiaHPGauge gauge = prefab.GetComponent<MafiaHPGauge>();
                element.hpGauge = gauge;
            }

            // An existing PositionFollow on the gauge is reused and retargeted. With no offset,
            // the element keeps the follower it had, which is null for a new one.
            if (t != null)
            {
                PositionFollow follow = element.hpGauge.gameObject.GetComponent<PositionFollow>();
                if (follow == null)
                    follow = element.hpGauge.gameObject.AddComponent<PositionFollow>();

                follow.target = t.target;
                follow.offset = t.offset;
                element.positionFollow = follow;
            }
        }
        element.unitId = UnitId;
        _AddGauge(element);
        return element;
    }
    public void ShowEmoji(int emoji_id)
    {
        emoji.PlayEmoji(emoji_id);
    }
}
