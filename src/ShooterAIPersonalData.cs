/*
 * Serializable per-character AI tuning, with inspector slider ranges on some fields, a derived aim
 * range and shared upper limits.
 */
using UnityEngine;

[System.Serializable]
public class ShooterAIPersonalData : ShooterBaseAIPersonalData
{
    [Range(0f, 1f)]
    public float phycho;
    public float recoveryHPDangerRatio;
    public float reloadBulletRatioEnd;
    
    [Range(0f, 20f)]
    public float crouchFrequencyTime = 5f;
    [Range(0f, 20f)]
    public float standFrequencyTime = 5f;
    [Range(0f, 1f)]
    public float aggressiveness = 0.5f;

    public float reloadBulletRatioStart = 0.5f;
    public float reloadProbabilityEnd = 0.5f;
    [Range(0f, 1f)]
    public float careful = 0.8f;

    /// <summary>
    /// Shrinks as care grows: careful 0.8 gives 0.21 and careful 1 gives 0.01, so it stays positive
    /// across the slider range.
    /// </summary>
    public float aimRange { get { return 1.01f - careful; } }
    public static float CROUCH_FREQ_TIME_MAX = 20;
    public static float AGGRESSIVE_MAX = 1f;
}
