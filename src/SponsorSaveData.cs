using UnityEngine;

/// <summary>
/// Serializable so the sponsor ID and play time can be stored together.
/// </summary>
[System.Serializable]
public class SponsorSaveData
{
    /// <summary>
    /// 플레이한 스폰서의 ID
    /// </summary>
    public uint SponsorID;

    public System.DateTime playTime;
}
