/*
 * Manages one player's row of status effect icons and the pop-up descriptions on the HUD. Icons
 * are spawned from a pool and inserted at the front of a list, and Update slides every icon to its
 * slot by index whenever the list changed. Descriptions pass through two queues, buff and debuff,
 * each showing one pop-up at a time: a pop-up's End callback despawns it and shows the next.
 * SetPlayer moves the UI link from the old player to the new one, and OnLoadEnd_Battle creates the
 * pools the spawns draw from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MafiaDebug;
using Singleton;
using MAFIA;
using Debug = MafiaDebug.Debug;

public class StatusEffectIconManager : MonoBehaviour
{
    public enum DirectionType
    {
        Left = 0,
        Right
    }

    public GameObject statusEffectIconPrefab;
    public GameObject statusEffectBuffDescPrefab;
    public GameObject statusEffectDebuffDescPrefab;
    public DirectionType sortDirection;
    public float iconWidth;
    public GameObject iconStartPivot;
    public GameObject buffDescPivot;
    public GameObject debuffDescPivot;

    public UISlider statusEffectGauge;
    public UILabel statusEffectRemainTime;

    private Player _ownerPlayer;

    /// <summary>
    /// Icon count at the last layout pass, compared in Update so that list changes which didn't set
    /// _shouldUpdate still trigger a layout.
    /// </summary>
    private int _iconCount;
    private bool _shouldUpdate;
    /// <summary>
    /// Sign applied to each icon's x offset: -1 lays icons out to the left of the start pivot, +1
    /// to the right; set in Start from sortDirection.
    /// </summary>
    private float _signal = 1f;
    private List<BaseStatusEffectIcon> _icons = new List<BaseStatusEffectIcon>();
    private List<MasterData.MasterSkillStatusEffect> _buffDescs = new List<MasterData.MasterSkillStatusEffect>();
    private List<MasterData.MasterSkillStatusEffect> _debuffDescs = new List<MasterData.MasterSkillStatusEffect>();
    /// <summary>
    /// IDs of effects with Show_Icon equal to 1 whose description was already shown; their later
    /// descriptions are skipped.
    /// </summary>
    private List<uint> _neverShowAgain = new List<uint>();
    private Hashtable _optional;
    private bool _isShowingBuffDesc;
    private bool _isShowingDebuffDesc;

    public void Start()
    {
        // Tween options shared by every icon slide in Update.
        _optional = new Hashtable();
        _optional.Add("ease", LeanTweenType.easeOutQuart);
        _optional.Add("useEstimatedTime", true);
        _signal = sortDirection == DirectionType.Left ? -1f : 1f;
    }

    /// <summary>
    /// Detaches from the previous player first, hiding its icons and clearing its UI link, then
    /// links the new player and re-enables its icons; passing null also despawns all icons. The
    /// gauge is hidden either way.
    /// </summary>
    public void SetPlayer(Player player)
    {
        if (null != _ownerPlayer)
        {
            if (_ownerPlayer.SEManager != null)
            {
                _ownerPlayer.SEManager.EnableSEIconsAll(false);
            }

            if (_ownerPlayer.UIController != null)
            {
                _ownerPlayer.UIController.statusEffectUI = null;
            }
        }

        if (null != player)
        {
            _ownerPlayer = player;
            if (_ownerPlayer.UIController != null)
            {
                _ownerPlayer.UIController.statusEffectUI = this;
            }

            if (_ownerPlayer.SEManager != null)
            {
                _ownerPlayer.SEManager.EnableSEIconsAll(true);
            }
        }
        else
        {
            _ownerPlayer = null;
            RemoveAllStatusEffectIcon();
        }

        EnableStatusEffectGauge(false);
    }

    public void OnLoadEnd_Battle()
    {
        ObjectPoolData data = new ObjectPoolData(10, true, 1);

        Singleton<GameManager>.Instance.inGameUI.CreateUIPool(statusEffectIconPrefab, data);
        Singleton<GameManager>.Instance.inGameUI.CreateUIPool(statusEffectBuffDescPrefab, data);
        Singleton<GameManager>.Instance.inGameUI.CreateUIPool(statusEffectDebuffDescPrefab, data);
    }

    public BaseStatusEffectIcon AddStatusEffectIcon(uint id)
    {
        MasterData.MasterSkillStatusEffect statusEffect = Singleton<CSVManager>.Instance.skill_Status_EffectTable.GetInfo(id);

        // Returns null, spawning nothing, when the effect is unknown, has no icon name, or the
        // pool yields no element.
        if (null != statusEffect && !string.IsNullOrEmpty(statusEffect.Icon))
        {
            Texture icon = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(statusEffect.Icon_AssetBundleName, statusEffect.Icon, LoadedAssetType.Texture);

            mfObjectPoolElement poolElement = Singleton<mfObjectPoolManager>.Instance.Spawn(statusEffectIconPrefab);

            if (null == poolElement)
            {
                return null;
            }

            poolElement.transform.parent = iconStartPivot.transform;
            PluginUtil.InitLocalTransform(poolElement.transform);

            BaseStatusEffectIcon se = poolElement.GetComponent<BaseStatusEffectIcon>();
            se.id = id;
            // Effect types 0 and 1 count as buffs; any other type turns on the debuff effect.
            se.Init(icon, statusEffect.Type == 1 || statusEffect.Type == 0 ? true : false);
            // The newest icon goes to index 0, so it takes the first slot and pushes the others
            // outward on the next layout.
            _icons.Insert(0, se);

            _shouldUpdate = true;

            return se;
        }

        return null;
    }

    /// <summary>
    /// Queues the description on the buff or debuff side and starts that side's chain only if no
    /// pop-up is showing there; otherwise it waits for the current pop-up's End.
    /// </summary>
    public void AddStatusEffectDesc(uint id)
    {
        if (null == buffDescPivot)
        {
            return;
        }
        MasterData.MasterSkillStatusEffect statusEffect = Singleton<CSVManager>.Instance.skill_Status_EffectTable.GetInfo(id);

        if (null != statusEffect && !string.IsNullOrEmpty(statusEffect.Icon))
        {
            if (statusEffect.Type == 1 || statusEffect.Type == 0)
            {
                Debug.Log("[SEDESC]", string.Format("AddStatusEffectDesc : {0}", statusEffect.StatusEffectID));
                _buffDescs.Add(statusEffect);

                if (true != _isShowingBuffDesc)
                {
                    ShowBuffDesc();
                }
            }
            else
            {
                _debuffDescs.Add(statusEffect);

                if (true != _isShowingDebuffDesc)
                {
                    ShowDebuffDesc();
                }
            }
        }
    }

    /// <summary>
    /// Takes the oldest buff description; an already-shown once-only effect is skipped by recursing
    /// to the next one, so a queue of [A seen, B] shows B. An empty queue just returns and leaves
    /// the showing flag unchanged.
    /// </summary>
    public void ShowBuffDesc()
    {
        if (0 >= _buffDescs.Count)
        {
            return;
        }

        MasterData.MasterSkillStatusEffect statusEffect = _buffDescs[0];
        _buffDescs.RemoveAt(0);
        Debug.Log("[SEDESC]", string.Format("ShowBuffDesc : {0}", statusEffect.StatusEffectID));

        if (statusEffect.Show_Icon == 1)
        {
            if (_neverShowAgain.Contains(statusEffect.StatusEffectID))
            {
                ShowBuffDesc();
                return;
            }
            else
            {
                _neverShowAgain.Add(statusEffect.StatusEffectID);

                Debug.Log("[SEDESC]", string.Format("never show add : {0}, count : {1}", statusEffect.StatusEffectID, _neverShowAgain.Count));
            }
        }

        mfObjectPoolElement poolElement = Singleton<mfObjectPoolManager>.Instance.Spawn(statusEffectBuffDescPrefab);

        poolElement.transform.parent = buffDescPivot.transform;
        PluginUtil.InitLocalTransform(poolElement.transform);

        BaseStatusEffectDesc desc = poolElement.GetComponent<BaseStatusEffectDesc>();
        desc.SetIconDesc(statusEffect, EndBuffDesc);

        _isShowingBuffDesc = true;
    }

    /// <summary>
    /// Called through the pop-up's End: returns it to the pool, clears the showing flag, then pulls
    /// the next queued buff description.
    /// </summary>
    public void EndBuffDesc(BaseStatusEffectDesc desc)
    {
        Debug.Log("[SEDESC]", string.Format("EndBuffDesc : {0}", desc.StatusEffectID));
        mfObjectPoolElement o = desc.GetComponent<mfObjectPoolElement>();

        if (null != o)
        {
            o.Despawn();
        }

        _isShowingBuffDesc = false;
        ShowBuffDesc();
    }

    /// <summary>
    /// Debuff twin of ShowBuffDesc, with the same skip rule and the same never-show list.
    /// </summary>
    public void ShowDebuffDesc()
    {
        if (0 >= _debuffDescs.Count)
        {
            return;
        }

        MasterData.MasterSkillStatusEffect statusEffect = _debuffDescs[0];
        _debuffDescs.RemoveAt(0);

        if (statusEffect.Show_Icon == 1)
        {
            if (_neverShowAgain.Contains(statusEffect.StatusEffectID))
            {
                ShowDebuffDesc();
                return;
            }
            else
            {
                _neverShowAgain.Add(statusEffect.StatusEffectID);
            }
        }

        mfObjectPoolElement poolElement = Singleton<mfObjectPoolManager>.Instance.Spawn(statusEffectDebuffDescPrefab);

        poolElement.transform.parent = debuffDescPivot.transform;
        PluginUtil.InitLocalTransform(poolElement.transform);

        BaseStatusEffectDesc desc = poolElement.GetComponent<BaseStatusEffectDesc>();
        desc.SetIconDesc(statusEffect, EndDebuffDesc);

        _isShowingDebuffDesc = true;
    }

    /// <summary>
    /// Debuff counterpart of EndBuffDesc, chaining to the next debuff description.
    /// </summary>
    public void EndDebuffDesc(BaseStatusEffectDesc desc)
    {
        mfObjectPoolElement o = desc.GetComponent<mfObjectPoolElement>();

        if (null != o)
        {
            o.Despawn();
        }

        _isShowingDebuffDesc = false;
        ShowDebuffDesc();
    }

    public void EnableStatusEffectGauge(bool enable)
    {
        if (null != statusEffectGauge)
        {
            statusEffectGauge.gameObject.SetActive(enable);
            statusEffectRemainTime.gameObject.SetActive(enable);
        }
    }

    public void SetStatusEffectGaugeParam(float value, float remainTime)
    {
        if (null != statusEffectGauge)
        {
            // Remaining time is shown rounded up, e.g. 0.3 seconds shows as 1.
            int ceilRemaintime = (int)Mathf.Ceil(remainTime);
            statusEffectGauge.value = value;
            statusEffectRemainTime.text = ceilRemaintime.ToString();
        }
    }

    public void RemoveStatusEffectIcon(BaseStatusEffectIcon icon)
    {
        _icons.Remove(icon);

        mfObjectPoolElement o = icon.gameObject.GetComponent<mfObjectPoolElement>();

        if (null != o)
        {
            o.Despawn();
        }
        
        // Queued descriptions for this effect ID are dropped too, so a removed effect doesn't pop
        // up later; a pop-up already on screen stays.
        _buffDescs.RemoveAll(x => x.StatusEffectID == icon.id);
        _debuffDescs.RemoveAll(x => x.StatusEffectID == icon.id);

        _shouldUpdate = true;
    }

    /// <summary>
    /// Only icons are released; queued or showing descriptions are left as they are.
    /// </summary>
    public void RemoveAllStatusEffectIcon()
    {
        mfObjectPoolElement o = null;
        
        for (int i = 0, loopCount = _icons.Count; i < loopCount; ++i)
        {
            o = _icons[i].gameObject.GetComponent<mfObjectPoolElement>();

            if (null != o)
            {
                o.Despawn();
            }
        }

        _icons.Clear();

        _shouldUpdate = true;
    }

    void Update()
    {
        // Each pass cancels running tweens and sends icon i to x = iconWidth * i * _signal over
        // 0.2 seconds, e.g. width 40 with left direction puts index 2 at -80.
        if (_shouldUpdate || _iconCount != _icons.Count)
        {
            for (int i = 0, loopCount = _icons.Count; i < loopCount; ++i)
            {
                LeanTween.cancel(_icons[i].gameObject);

                LeanTween.moveLocalX(_icons[i].gameObject, iconWidth * i * _signal, 0.2f, _optional);
            }

            _iconCount = _icons.Count;
            _shouldUpdate = false;
        }
    }
}
