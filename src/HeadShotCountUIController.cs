/*
 * Shows a headshot combo count through one of several UI entries, chosen by count range, and plays
 * a completion effect when the combo ends. SetOwnerShooter hooks _HitHeadShot and _EndHeadShot
 * into the shooter's headshot counter. While the completion effect is showing, new counts are not
 * displayed. They are stored in _storeHeadCount, and disableCompleteUI shows them once
 * completeEffectTime has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HeadShotUIData
{
    /// <summary>
    /// The range is inclusive. If several entries match a count, each is shown in turn and the one
    /// before it is hidden, so the last match stays visible and becomes _oldUI.
    /// </summary>
    public int minHeadShotCount;
    public int maxHeadShotCount;
    public HeadShotUIObj headShotUI;
    public GameObject comboComplete;
}

public class HeadShotCountUIController : MonoBehaviour
{
    public List<HeadShotUIData> UIData;


    private ShooterBase _OwnerShooter;
    public float comboDisableTime = 2.0f;
    private HeadShotUIData _oldUI;
    private Coroutine disableUICoruine;
    public float completeEffectTime = 2.0f;
    bool completeEffectRender = false;
    private int _storeHeadCount;

    // Use this for initialization
    void Start()
    {
        // Hides each entry at start. An entry's comboComplete is hidden only when that entry also
        // has a headShotUI.
        for (int i = 0; i < UIData.Count; ++i)
        {
            if (UIData[i].headShotUI != null)
            {
                if (UIData[i].headShotUI != null)
                {
                    UIData[i].headShotUI.gameObject.SetActive(false);
                }
                if (UIData[i].comboComplete != null)
                {
                    UIData[i].comboComplete.gameObject.SetActive(false);
                }
            }
        }
    }
    public void SetOwnerShooter(ShooterBase shooter)
    {
        _OwnerShooter = shooter;
        _InitData();
    }
    private void _InitData()
    {
        if (_OwnerShooter != null)
        {
            // The counter's countTime replaces the inspector value of comboDisableTime.
            comboDisableTime = _OwnerShooter.headShotCounter.countTime;
            _OwnerShooter.headShotCounter.headShotCallback = _HitHeadShot;
            _OwnerShooter.headShotCounter.endHeadShotCallback = _EndHeadShot;
        }
    }
    private void _HitHeadShot(int headShotCount)
    {
        // The count is stored instead of shown, and only the latest count is kept.
        if (UIData == null || completeEffectRender)
        {
            _storeHeadCount = headShotCount;
            return;
        }
        for (int i = 0; i < UIData.Count; ++i)
        {
            if (UIData[i].minHeadShotCount <= headShotCount
                && UIData[i].maxHeadShotCount >= headShotCount
                && UIData[i].headShotUI != null)
            {
                if (_oldUI != null && _oldUI.headShotUI != null)
                {
                    _oldUI.headShotUI.gameObject.SetActive(false);
                }
                UIData[i].headShotUI.ShowCount(headShotCount);
                _oldUI = UIData[i];
                if (disableUICoruine != null)
                {
                    StopCoroutine(disableUICoruine);
                }
            }
        }
    }
    private void _EndHeadShot()
    {
        // Resetting the stored count stops disableCompleteUI from replaying a count from the combo
        // that just ended.
        _storeHeadCount = 0;
        if (_oldUI != null && _oldUI.headShotUI != null)
        {
            _oldUI.headShotUI.gameObject.SetActive(false);
        }
        if (_oldUI != null && _oldUI.comboComplete != null)
        {
            _oldUI.comboComplete.gameObject.SetActive(true);
            // This flag keeps _HitHeadShot from changing the display until the coroutine clears
            // it.
            completeEffectRender = true;
            StartCoroutine(disableCompleteUI());
        }

    }
    IEnumerator disableCompleteUI()
    {
        yield return new WaitForSeconds(completeEffectTime);

        if (_oldUI != null && _oldUI.comboComplete != null)
        {
            _oldUI.comboComplete.gameObject.SetActive(false);
        }
        completeEffectRender = false;
        // A count that arrived during the effect is shown now. For example, a hit that reported 3
        // while the effect ran is replayed as 3.
        if(_storeHeadCount > 0)
        {
            _HitHeadShot(_storeHeadCount);
        }
    }

}
