/*
 * Shows or hides a target object: it resets to initialValue on enable, flips on each Toggle call
 * and is hidden on disable.
 */
using UnityEngine;

public class ToggleActivator : MonoBehaviour
{
	public GameObject toActivated;

    public bool initialValue;
    private bool _toggle;

    public void OnEnable()
    {
        _toggle = initialValue;
        toActivated.SetActive(initialValue);
    }

    public void OnDisable()
    {
        toActivated.SetActive(false);
    }

    public void Toggle()
	{
        _toggle = !_toggle;

        if(_toggle)
        {
            toActivated.SetActive(true);
        }
        else
        {
            toActivated.SetActive(false);
        }
	}
}
