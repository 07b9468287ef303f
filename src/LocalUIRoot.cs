/*
 * Keeps a registry of local UI elements grouped by a type key and applies one visibility state to
 * them, either to every element or to one group. A shared flag remembers the last state set for
 * all elements, so elements added later start in that same state. ClearAll destroys the game
 * objects of the registered elements.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

public class LocalUIRoot : SingletonWithoutMono<LocalUIRoot> {
    /// <summary>
    /// Last value passed to SetVisibleAll; Add applies it to each newly registered element.
    /// </summary>
    private bool visibleAll = true;
    private Dictionary<System.Type, List<BaseLocalUI>> _localUIObjects = new Dictionary<System.Type, List<BaseLocalUI>>();

    public void Add(System.Type type, BaseLocalUI element)
    {
        // New elements get the current global state with immediate set, so a hide-all also covers
        // elements registered after it was issued.
        element.SetVisibleUI(visibleAll, true);

        if (_localUIObjects.ContainsKey(type))
            _localUIObjects[type].Add(element);
        else
        {
            List<BaseLocalUI> newList = new List<BaseLocalUI>();
            newList.Add(element);

            _localUIObjects.Add(type, newList);
        }
    }

    public void Remove(System.Type type, BaseLocalUI element)
    {
        if (_localUIObjects.ContainsKey(type))
            _localUIObjects[type].Remove(element);
    }

    public void SetVisibleAll(bool visible, bool immediate)
    {
        foreach (KeyValuePair<System.Type, List<BaseLocalUI>> localUIObject in _localUIObjects)
        {
            foreach (BaseLocalUI localUI in localUIObject.Value)
            {
                localUI.SetVisibleUI(visible, immediate);
            }
        }
        // Stored after the loop so that later Add calls match the state just applied.
        visibleAll = visible;
    }

    public void ClearAll() {
        foreach (KeyValuePair<System.Type, List<BaseLocalUI>> localUIObject in _localUIObjects)
        {
            foreach (BaseLocalUI localUI in localUIObject.Value)
            {
                Object.Destroy(localUI.gameObject);
            }
        }
    }

    /// <summary>
    /// Affects only the group for one type key and leaves visibleAll unchanged; an unknown type
    /// does nothing.
    /// </summary>
    public void SetVisibleType(System.Type type, bool visible)
    {
        List<BaseLocalUI> localUIList = null;
        if (_localUIObjects.TryGetValue(type, out localUIList) == true)
        {
            foreach (BaseLocalUI localUI in localUIList)
            {
                localUI.SetVisibleUI(visible, false);
            }
        }
    }
}
