/*
 * A serializable pairing of a battle list type with its list of contents guide entries.
 */
using UnityEngine;
using MAFIA;
using System.Collections.Generic;

[System.Serializable]
public class BattleUnlockData
{
    [SerializeField]
    public BattleListType type;
    [SerializeField]
    public List<ContentsGuideData> guideList;
}
