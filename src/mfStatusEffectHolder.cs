/*
 * Holds a player's status effects as child objects. It creates them, stacks or renews duplicates,
 * and keeps OwnerPlayer.SEManager in step. Awake hides the holder, so OnEnable's pass (start every
 * held effect and raise START_SE for each) waits until the holder is activated. DisableHolder only
 * deactivates effects and keeps them in SEs. Adding, deleting and ending an effect all go through
 * OwnerPlayer.SEManager, so OwnerPlayer must be set first.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;
using System;

public class mfStatusEffectHolder : MonoBehaviour {
    public MAFIA.Player OwnerPlayer;
    public BattleObject OwnerBattleObject;
    public List<mfStatusEffectBase> SEs = new List<mfStatusEffectBase> ();
    public FunctionHandler<MAFIA.STATUSEFFECT_EVENT_TYPE, object> eventCallbackHandler = new FunctionHandler<MAFIA.STATUSEFFECT_EVENT_TYPE, object>();

    public void SetActive (bool value) {
        gameObject.SetActive (value);
    }

    void Awake () {
        // Starting inactive keeps OnEnable's start pass from running until SetActive(true) is
        // called.
        gameObject.SetActive (false);
    }

    public void OnDisable () {
    }

    public void DisableHolder () {
        _UnregisterPlayerSkill ();
    }

    public void OnEnable () {
        _RegisterPlayerSkill ();
    }

    public mfStatusEffectBase GetSE (System.UInt32 nSEId) {

        // Returns the first effect with a matching SEId, or null when none matches.
        mfStatusEffectBase SE = SEs.Find (x => x.info.SEId == nSEId);
        if (SE == null) {
            return null;
        }

        return SE;
    }

    public void StartSE (mfStatusEffectBase se) {
        // SE에 해당하는 무언가를 실행.
        se.SetActive (true);
        se.StartStatusEffect ();
        // Listeners get the started effect as the object argument.
        eventCallbackHandler.CallEvent(STATUSEFFECT_EVENT_TYPE.START_SE, se);
    }

    public void DeactivateSE(mfStatusEffectBase se) {
        if(se != null) {
            se.SetActive(false            );
        }
    }

    public void EndSE (mfStatusEffectBase se) {
        se.SetActive (false);
        OwnerPlayer.SEManager.RemoveStatusEffect (se);
        DeleteStatusEffect (se);
    }

    public void EndSE (uint SEID) {

        // The loop walks backwards because EndSE removes entries from SEs. Going forward, the
        // entry shifted into a freed slot would be skipped, so not every matching effect would
        // end.
        for (int i = SEs.Count - 1; i >= 0; --i) {
            if (SEs[i].info.SEId == SEID) {
                EndSE (SEs[i]);
            }
        }
    }

    void _RegisterPlayerSkill () {
        if (OwnerPlayer == null) {
            return;
        }

        for (int i = 0; i < SEs.Count; ++i) {
            StartSE (SEs[i]);
        }
    }

    void _UnregisterPlayerSkill () {
        if (OwnerPlayer == null) {
            return;
        }

        // The loop runs over a snapshot, so it does not depend on SEs staying unchanged while
        // effects deactivate.
        var ActivitySEArray = SEs.ToArray();

        for (int i = 0; i < ActivitySEArray.Length; ++i) {
            DeactivateSE(ActivitySEArray[i]);
        }
    }

    
    public mfStatusEffectBase CreateStatusEffect (cSatausEffectInfo info) {

        bool isCreateSE = true;
        mfStatusEffectBase InstSE = null;

        // With two same-SEId entries, one renewable and one not, the renewable one is deleted and
        // the other gets Overlap(). If all are renewable, all are deleted and a new one is
        // created.
        List<mfStatusEffectBase> SEList = SEs.FindAll (x => x.info.SEId == info.SEId);
        if (SEList != null && SEList.Count > 0) {

            for(int i = 0; i < SEList.Count; ++i)
            {
                if (SEList[i].overlapRenewal == true) {
                    DeleteStatusEffect (SEList[i]);
                }
                else
                {
                    isCreateSE = false;
                    InstSE = SEList[i];
                }
            }
        }
        
        if (isCreateSE == true) {
            InstSE = _CreateStatusEffect (info);
            AddStatusEffect (InstSE);
        } else {
            InstSE.Overlap();
        }

        return InstSE;
    }

    public void AddStatusEffect (mfStatusEffectBase SE) {
        // The check is by reference, so adding the same instance twice registers it with SEManager
        // only once.
        if (SEs.Exists (x => x == SE) == false) {
            SEs.Add (SE);
            OwnerPlayer.SEManager.AddStatusEffect (SE);
        }
    }

    public void DeleteStatusEffect (mfStatusEffectBase SE) {
        if (SEs.Exists (x => x == SE) == true) {
            SEs.Remove (SE);
            OwnerPlayer.SEManager.RemoveStatusEffect (SE);
            SE.SetActive (false);                 // Unity 제거전 OnDisable이 호출되도록 하기 위해 setActive.
            SE.name = "deleted";           // 찾지않도록 이름 변경
            UnityEngine.Object.Destroy (SE.gameObject);
        }
    }

    mfStatusEffectBase _CreateStatusEffect (cSatausEffectInfo SEInfo) {

        // The name is read from info only after Init has run.
        var InstSE = Singleton.Singleton<ItemManager>.Instance.CreateStatusEffectBase();
        InstSE.OwnerSEHolder = this;
        InstSE.transform.parent = this.transform;
        InstSE.Init (SEInfo);
        InstSE.name = InstSE.info.desc;
        InstSE.CreateIcon();

        return InstSE;
    }

    public void ClearStatusEffects () {
        // Only empties the list: effect objects are not destroyed and SEManager is not told,
        // unlike in DeleteStatusEffect.
        SEs.Clear ();
    }
};
