/*
 * Adds a Contains for lists that returns false on a null list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Random = UnityEngine.Random;

public static class mfExtension
{
    public static bool ContainsValue<T>(this List<T> list, T value) {
        bool bFind = false;
        if (list == null) {
            return bFind;
        }
        bFind = list.Contains(value);
        return bFind;
    }
}
