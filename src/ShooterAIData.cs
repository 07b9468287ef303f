/*
 * Serializable AI tuning values, mostly 0 to 1 inspector sliders, plus a crouch/stand time whose
 * slider stops at 5.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShooterAIData : ShooterBaseAIData
{
    [Range(0f, 1f)]
    public float chaos;
    [Range(0f, 1f)]
    public float damaged;
    [Range(0f, 1f)]
    public float reload;
    [Range(0f, 1f)]
    public float crouch_stand = 0.5f;

    [Range(0, 5f)]
    public float crouch_standTime = 2f;
}
