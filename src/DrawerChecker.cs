/*
 * Combines badge states that several indicators report, each under the reporter's name, and shows
 * one drawer-level "new" object while any reported state is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawerChecker : MonoBehaviour
{
    public GameObject objectNew;
    private Dictionary<string, bool> stateDic = new Dictionary<string, bool>();

    public void UpdateState(string objectName, bool state)
    {
        if (stateDic.ContainsKey(objectName))
            stateDic[objectName] = state;
        else
            stateDic.Add(objectName, state);

        // Update Drawer
        objectNew.SetActive(false);
        // For example, Mail=true with Option=false keeps objectNew shown; once Mail reports false,
        // both are false and it stays hidden.
        var iter = stateDic.GetEnumerator();

        while (iter.MoveNext())
        {
            if (iter.Current.Value == true)
            {
                objectNew.SetActive(true);
                break;
            }
        }
    }
}
