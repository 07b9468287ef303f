/*
 * When disabled, activates every non-null object listed in ons.
 */
using UnityEngine;

public class OnAfterOff : MonoBehaviour
{
    public GameObject[] ons;

    void OnDisable()
    {
        foreach (GameObject on in ons)
        {
            if (on != null)
                on.SetActive(true);
        }
    }
}
