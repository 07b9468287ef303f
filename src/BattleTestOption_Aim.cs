/*
 * Binds a panel of text inputs to the aim and recoil values of BattleTestOptionManager. Start
 * fills each input from the manager's current getters, so while testing is inactive the panel
 * shows the fallback numbers, not the stored ones. Each public Set method parses its input as a
 * float and writes it back through the matching property; nothing in this class calls them. Update
 * flips the manager's stopAim flag on each press of the space key.
 */
using UnityEngine;
using MAFIA;
using Singleton;

public class BattleTestOption_Aim : MonoBehaviour
{
    public UIInput minIncrement;
    public UIInput maxIncrement;
    public UIInput recoilAngle;
    public UIInput maxRecoilRadius;
    public UIInput maxSpreadRadius;
    public UIInput decrement;
    public UIInput deTriggerDecrement;
    public UIInput recoilWeight;
    public UIInput cameraFollowRatio;
    public UIInput recoilSpeed;

    /// <summary>
    /// These copies come from the getters, so if testing is inactive, calling a Set method later
    /// stores that fallback number as the new value.
    /// </summary>
    void Start()
    {
        minIncrement.value = BattleTestOptionManager.Instance.MinIncrement.ToString();
        maxIncrement.value = BattleTestOptionManager.Instance.MaxIncrement.ToString();
        recoilAngle.value = BattleTestOptionManager.Instance.RecoilAngle.ToString();
        maxRecoilRadius.value = BattleTestOptionManager.Instance.MaxRecoilRadius.ToString();
        maxSpreadRadius.value = BattleTestOptionManager.Instance.MaxSpreadRadius.ToString();
        decrement.value = BattleTestOptionManager.Instance.Decrement.ToString();
        deTriggerDecrement.value = BattleTestOptionManager.Instance.DeTriggerDecrement.ToString();
        recoilWeight.value = BattleTestOptionManager.Instance.RecoilWeight.ToString();
        cameraFollowRatio.value = BattleTestOptionManager.Instance.CameraFollowRatio.ToString();
        recoilSpeed.value = BattleTestOptionManager.Instance.RecoilSpeed.ToString();
    }

    public void SetMinIncrement()
    {
        // Convert.ToSingle parses with the current culture; empty or non-numeric text throws
        // FormatException, which leaves the stored value unchanged.
        BattleTestOptionManager.Instance.MinIncrement = System.Convert.ToSingle(minIncrement.value);
    }

    public void SetMaxIncrement()
    {
        BattleTestOptionManager.Instance.MaxIncrement = System.Convert.ToSingle(maxIncrement.value);
    }

    public void SetRecoilAngle()
    {
        BattleTestOptionManager.Instance.RecoilAngle = System.Convert.ToSingle(recoilAngle.value);
    }

    public void SetMaxRecoilRadius()
    {
        BattleTestOptionManager.Instance.MaxRecoilRadius = System.Convert.ToSingle(maxRecoilRadius.value);
    }

    public void SetMaxSpreadRadius()
    {
        BattleTestOptionManager.Instance.MaxSpreadRadius = System.Convert.ToSingle(maxSpreadRadius.value);
    }

    public void SetDecrement()
    {
        BattleTestOptionManager.Instance.Decrement = System.Convert.ToSingle(decrement.value);
    }

    public void SetDeTriggerDecrement()
    {
        BattleTestOptionManager.Instance.DeTriggerDecrement = System.Convert.ToSingle(deTriggerDecrement.value);
    }

    public void SetRecoilWeight()
    {
        BattleTestOptionManager.Instance.RecoilWeight = System.Convert.ToSingle(recoilWeight.value);
    }

    public void SetCameraFollowRatio()
    {
        BattleTestOptionManager.Instance.CameraFollowRatio = System.Convert.ToSingle(cameraFollowRatio.value);
    }

    public void SetRecoilSpeed()
    {
        BattleTestOptionManager.Instance.RecoilSpeed = System.Convert.ToSingle(recoilSpeed.value);
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding space toggles once.
        if (Input.GetKeyDown("space"))
        {
            BattleTestOptionManager.Instance.stopAim = !BattleTestOptionManager.Instance.stopAim;
        }
    }

}
