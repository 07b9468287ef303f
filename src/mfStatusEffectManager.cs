/*
 * Holds a player's status effects in a list without duplicates and drives them. Update advances
 * each effect by Time.deltaTime, and ForceUpdate advances each by a given dt. ForceSEUpdate pokes
 * only their actions. Bulk helpers toggle icons or the effects' objects, and DeleteStatusEffects
 * removes effects of one buff type through each effect's holder.
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA;

public class StatusEffectStat
{
	public cGunStat add_gun_stat;
    public float add_swap_time;
    
	public StatusEffectStat()
    {
        // The additive gun stat starts from InitGunStat values.
        add_gun_stat = new cGunStat();
        add_gun_stat.InitGunStat();
    }
}

public class mfStatusEffectManager : MonoBehaviour
{
	public Player OwenerPlayer;

    public StatusEffectStat addStat = new StatusEffectStat();

    [SerializeField]
    public List<mfStatusEffectBase> statusEffects = new List<mfStatusEffectBase>();

    public bool IsIn(uint SEId)
    {
        for (int i = 0; i < statusEffects.Count; ++i)
        {
            if (statusEffects[i].getId == SEId)
                return true;
        }

        return false;
    }

    public void DeleteStatusEffects(StatusEffectBuffType buffType)
    {
        // Matches are collected first so the foreach over statusEffects finishes before any
        // deletion runs.
        List<mfStatusEffectBase> removeList = new List<mfStatusEffectBase>();

        foreach (var se in statusEffects)
        {
            if (se.info.buffType == buffType)
            {
                removeList.Add(se);
            }
        }

        for (int i = 0; i < removeList.Count; ++i)
        {
            removeList[i].OwnerSEHolder.DeleteStatusEffect(removeList[i]);
        }
    }

    public void EnableSEIconsAll(bool enable)
    {
        for (int i = 0; i < statusEffects.Count; ++i)
        {
            statusEffects[i].EnableIcon(enable);
        }
    }

	public void AddStatusEffect(mfStatusEffectBase se)
	{
		if (se == null)
			return;

		// Exists compares references, so adding the same effect twice leaves one entry.
		if (!statusEffects.Exists((x) => x == se))
			statusEffects.Add(se);
	}

	public void RemoveStatusEffect(mfStatusEffectBase se)
	{
		if (se == null)
			return;

		if (statusEffects.Exists((x) => x == se))
			statusEffects.Remove(se);
	}

	public void EnableSEAll(bool enable)
	{
		// Toggling the GameObject fires each effect's OnEnable or OnDisable, which shows or hides
		// its icon.
		for (int i = 0; i < statusEffects.Count; ++i)
            statusEffects[i].gameObject.SetActive(enable);
	}

	public void OnStartBattle()
	{
		EnableSEAll(true);
	}

	public void ForceSEUpdate()
	{
		for (int i = 0; i < statusEffects.Count; i++)
		{
			statusEffects[i].ForceUpdate();
		}
	}

	void Update()
	{
		for (int i = 0; i < statusEffects.Count; i++)
		{
			statusEffects[i].UpdateFrame(Time.deltaTime);
		}
	}

	public void ForceUpdate(float dt)
	{
		for (int i = 0; i < statusEffects.Count; i++)
		{
			statusEffects[i].UpdateFrame(dt);
		}
	}
}
