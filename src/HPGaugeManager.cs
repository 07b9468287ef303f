/*
 * Creates HP gauge objects for characters and keeps a list of the gauges it created. CreateHPGauge
 * asks BindType for a prefab name based on the character type, then loads and instantiates that
 * prefab. It attaches a PositionFollow that tracks the given target at the given offset, and
 * parents the gauge under this manager. RemoveHPGauge and Clear change only the list, not the game
 * objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Singleton;

public class HPGaugeManager : Singleton<HPGaugeManager>
{
	public List<MafiaHPGauge> HpGauges = new List<MafiaHPGauge>();

    public void Clear()
    {
        HpGauges.Clear();
    }

    public void RemoveHPGauge(MafiaHPGauge hpGauge)
    {
        HpGauges.Remove(hpGauge);
    }

    public MafiaHPGauge CreateHPGauge(MAFIA.CharType type, TransFormOffset t)
    {

        MAFIA.HP_GAUGE_TYPE gaugeName = BindType(type);

        // The enum member's name is used as the asset name in the ui__battle bundle.
        GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("ui__battle", gaugeName.ToString(), LoadedAssetType.UI);

        GameObject clone = UnityEngine.Object.Instantiate(prefab) as GameObject;
        var positionFollow = clone.AddComponent<PositionFollow>();
        positionFollow.target = t.target;
        positionFollow.offset = t.offset;

        // The prefab must carry a MafiaHPGauge component, or hpGauge is null here.
        var hpGauge = clone.GetComponent<MafiaHPGauge>();
        HpGauges.Add(hpGauge);
        hpGauge.transform.parent = transform;

        return hpGauge;
    }

    /// <summary>
    /// Any type other than Car or Driver maps to the shooter gauge.
    /// </summary>
    public MAFIA.HP_GAUGE_TYPE BindType(MAFIA.CharType type)
    {
        MAFIA.HP_GAUGE_TYPE outType;
        if (type == MAFIA.CharType.Car)
        {
        	outType = MAFIA.HP_GAUGE_TYPE.CAR_HP_GAUGE;
        }
        else if(type == MAFIA.CharType.Driver)
        {
        	outType = MAFIA.HP_GAUGE_TYPE.DRIVER_HP_GAUGE;
        }
        else
		{
			outType = MAFIA.HP_GAUGE_TYPE.SHOOTER_HP_GAUGE;
		}

        return outType;
    }
}
