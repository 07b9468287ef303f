/*
 * Gun state record that adds the owning gun, hidden in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class GunStateData : StateDataBase
{
    [HideInInspector]
    public GunBase gun;
}
