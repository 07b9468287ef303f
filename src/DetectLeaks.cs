/*
 * Each OnGUI call scans every loaded UnityEngine.Object, counts them by runtime type name and
 * lists the total, then one line per type from most to fewest. The full scan runs on every GUI
 * event.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetectLeaks : MonoBehaviour
{
    void OnGUI()
    {
        UnityEngine.Object[] objects = FindObjectsOfType(typeof(UnityEngine.Object));

        Dictionary<string, int> map = new Dictionary<string, int>();

        foreach (UnityEngine.Object o in objects)
        {
            string t = o.GetType().ToString();
            if (map.ContainsKey(t))
            {
                map[t]++;
            }
            else
            {
                map[t] = 1;
            }
        }

        List<KeyValuePair<string, int>> items = new List<KeyValuePair<string, int>>(map);
        items.Sort(
            (firstPair, nextPair) =>
            {
                // The arguments are compared in swapped order, which sorts the counts in
                // descending order.
                return nextPair.Value.CompareTo(firstPair.Value);
            }
        );

        GUILayout.Label("Total: " + objects.Length);

        foreach (KeyValuePair<string, int> pair in items)
        {
            GUILayout.Label(pair.Key + ": " + pair.Value);
        }
    }
}
