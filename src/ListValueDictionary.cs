/*
 * A dictionary whose values are lists, so that one key can collect several distinct values. Add
 * creates the list on first use and skips any value the list already holds, using Equals through
 * List.Contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MafiaPacket;
using UnityEngine;

public class ListValueDictionary<T1, T2>
{

    Dictionary<T1, List<T2>> internalDictionary = new Dictionary<T1, List<T2>>();


    public ListValueDictionary()
    {
    }

    public void Add(T1 key, T2 value)
    {
        if (internalDictionary.ContainsKey(key) == true)
        {
            // 진짜 있는지 다시 확인
            List<T2> temp = internalDictionary[key];
            if (temp.Contains(value) == false)
                temp.Add(value);
        }
        else
        {
            List<T2> temp = new List<T2>();
            temp.Add(value);
            internalDictionary.Add(key, temp);
        }
    }

    public List<T2> GetValues(T1 key)
    {
        if (internalDictionary.ContainsKey(key))
        {
            // Returns the stored list itself, so any change the caller makes to it changes the
            // dictionary. Unknown keys return null.
            return internalDictionary[key];
        }
        return null;
    }
}
