/*
 * Defines the shared surface for skill buttons: subclasses supply the cooldown, charge, count and
 * state display, and the base click path runs onRunSkillCallback1 unless lockObj is showing. Awake
 * calls the virtual SetExtenalState with Activating before hiding the lock, so a subclass override
 * runs during Awake and needs its own references assigned by then.
 */
using UnityEngine;

public abstract class BaseSkillButton : MonoBehaviour {
        public enum ButtonState {
                None,

                Activating,
                Cooling,
                Input1,
                Input2,
                CoolingAndInput       
        }
	public GameObject lockObj;
	public UIBasicSprite skillIcon;
	public UIButton skillButton;
	public UILabel skillCountLabel;

	public bool disableBtn = false;
    public GameObject coolEndEffectPrefab;

    public System.Action onRunSkillCallback1 = null;
    public System.Action<float> onRunSkillCallback2 = null;

	public virtual void Awake ()
	{
	        SetExtenalState (ButtonState.Activating);
				
	        if (null != lockObj) {
	                lockObj.SetActive (false);
	        }
	}
	

	public virtual void SetSkillCount(int count)
    {
    }

	public abstract void SetCoolTime (float curCoolTime, float maxCoolTime);
	
	public virtual void SetChargingRatio (float coolRatio)
    {		
    }

	public virtual void SetExtenalState (ButtonState type)
    {
    }

	public virtual void OnEndCooltime ()
	{
    }

	public virtual void SetDisable (bool disable)
	{
		// This only stores the flag. CoolTimeSkillButton reads it when entering an input state, so
		// the change takes effect on the next state change.
		disableBtn = disable;
	}

	public virtual void ClickButton()
    {
        if (null != lockObj && lockObj.activeSelf) {
            return;
        }

        if (null != onRunSkillCallback1) {
            onRunSkillCallback1();
        }
    }

	public virtual void LockButton(bool _lock)
    {
        if (null != lockObj) {
            lockObj.SetActive (_lock);
        }
    }

	public virtual void BlinkCoolGauge ()
    {
    }

	public virtual void Reset ()
    {	
    }
}
