/*
 * Wraps a child UIButton's enabled state and switches the Alram GameObject on or off.
 */
using UnityEngine;

public class MafiaBaseButtonConditionAlram : MonoBehaviour {

    public GameObject Alram;

    private UIButton button;

    public bool IsEnable
    {
        get { return this.button.isEnabled; }
        set { this.button.isEnabled = value; }
    }

    void Awake()
    {
        // IsEnable depends on this lookup, so reading or setting it before Awake throws a null
        // reference.
        button = GetComponentInChildren<UIButton>();
    }

    public void ShowAlram( bool value )
    {
        Alram.SetActive( value );
    }
}
