/*
 * Tracks damage to one breakable part and swaps in a visual damage state as its health falls.
 * Awake sorts damageState from highest damageRatioMax down and hands each StatePartsComponent to
 * this owner, disabled. InitData gathers the HitBox components and points them back here. Damage
 * turns hit points into a ratio from 0 to 1, and BreakParts forces 0; both then let _ChangeState
 * enable the matching component. Reset restores the transform and disables all components.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class StatePartsData
{
	public float damageRatioMax;
	public float damageRatioMin;
	public StatePartsComponent component;
}

public class StateParts : MonoBehaviour
{
    public CarPathRunner runner;
    public GameObject partsObj;
    public StatePartsData[] damageState;

    public float nowDamageRatio = 1;

    public float HPNow = 100;
    public float HPMax = 100;

    private List<HitBox> hitboxs = new List<HitBox>();

    private bool initHPData = false;
    private Vector3 initPos;
    private Vector3 initScale;
    private Quaternion initRot;
    private StatePartsData nowState;

    private void Awake()
    {
        initPos = transform.localPosition;
        initRot = transform.localRotation;
        initScale = transform.localScale;
        
        _SortState();
        for (int i = 0; i < damageState.Length; ++i)
        {
            // The owner is assigned before the component is disabled, since
            // StatePartsComponent.OnDisable reads OwnerStateParts.
            damageState[i].component.OwnerStateParts = this;
            damageState[i].component.ready = true;
            damageState[i].component.gameObject.SetActive(false);
        }
    }

    public void InitData()
    {
        if (partsObj != null)
        {
            HitBox hitbox = partsObj.transform.GetComponent<HitBox>();
            if (hitbox != null)
            {
                hitboxs.Add(hitbox);
            }
            // Only partsObj and its direct children are searched, not deeper descendants. Each
            // call appends again, so a second call counts the same hit boxes twice in HPMax.
            int childCount = partsObj.transform.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                Transform child = partsObj.transform.GetChild(i);
                if (child != null)
                {
                    hitbox = child.GetComponent<HitBox>();
                    if (hitbox != null)
                    {
                        hitboxs.Add(hitbox);
                    }
                }
            }
        }
        for (int i = 0; i < hitboxs.Count; ++i)
        {
            hitboxs[i].stateParts = this;
        }
    }

    public void Reset()
    {
        initHPData = false;
        nowDamageRatio = 1;
        transform.localPosition = initPos;
        transform.localRotation = initRot;
        transform.localScale = initScale;
        // Disabling the components lets their OnDisable put partsObj back. HP is rebuilt on the
        // next Damage, because initHPData is now false.
        _ActivateComponents(false);
    }

    public void BreakParts()
    {
        nowDamageRatio = 0;
        _ChangeState();
    }

    void _ActivateComponents(bool act)
	{
		for (int i = 0; i < damageState.Length; ++i)
		{
			damageState[i].component.gameObject.SetActive(act);
		}
	}

    public void Damage(float damage, float maxHp)
    {
        if (initHPData == false)
        {
            initHPData = true;
            if(hitboxs != null)
            {
                // HPMax is the sum of the hit boxes' maxHP. Example: boxes of 50 and 30 give 80,
                // and a first hit of 20 leaves a ratio of 60 / 80 = 0.75.
                HPMax = 0;
                for(int i = 0; i < hitboxs.Count; ++i)
                {
                    HPMax += hitboxs[i].maxHP;
                }
                HPNow = HPMax;
            }
        }

        HPNow -= damage;
        nowDamageRatio = HPNow / HPMax;
        if (nowDamageRatio < 0)
            nowDamageRatio = 0;
        _ChangeState();
    }

    void _SortState()
    {
        Array.Sort(
            damageState,
            delegate (StatePartsData _p1, StatePartsData _p2) 
            { 
                return _p2.damageRatioMax.CompareTo(_p1.damageRatioMax); 
            }
            );
    }

    void _ChangeState()
    {
        StatePartsData targetState = null;
        for (int i = 0; i < damageState.Length; ++i)
        {
            // Because of the sort, the first match is the state with the highest damageRatioMax
            // whose range holds the ratio. The top bound is exclusive and the bottom bound
            // inclusive, so a ratio of exactly 0.5 picks a state with min 0.5, not one with max
            // 0.5.
            if(damageState[i].component.ready && damageState[i].damageRatioMax > nowDamageRatio && damageState[i].damageRatioMin <= nowDamageRatio)
            {
                targetState = damageState[i];
                break;
            }
        }
        // Nothing changes if no range matches or the match is already active, so the shown state
        // only goes away through Reset.
        if(targetState != null && !targetState.component.gameObject.activeSelf)
        {
            if(nowState != null)
            {
                nowState.component.gameObject.SetActive(false);
            }
            nowState = targetState;
            targetState.component.gameObject.SetActive(true);
        }
    }
}
