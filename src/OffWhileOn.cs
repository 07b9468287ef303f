/*
 * When enabled, records each object in offs' own active state into wasOn, then deactivates every
 * one of them.
 */
using UnityEngine;

public class OffWhileOn : MonoBehaviour
{
    public GameObject[] offs;
    public bool[] wasOn;

    void OnEnable()
    {
        if (offs == null)
            return;

        wasOn = new bool[offs.Length];
        for (int i = 0; i < offs.Length; i++)
        {
            wasOn[i] = offs[i].activeSelf;
        }

        for (int i = 0; i < offs.Length; i++)
        {
            offs[i].SetActive(false);
        }
    }
}
