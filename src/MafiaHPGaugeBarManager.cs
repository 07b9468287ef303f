/*
 * Serializable records pairing a unit id or a gauge type with an HP gauge and its PositionFollow
 * component.
 */
using UnityEngine;
using MAFIA;
using MafiaDebug;

[System.Serializable]
public class HPGaugeElement
{
    public int unitId;
    public MafiaHPGauge hpGauge;
    public PositionFollow positionFollow;
}

[System.Serializable]
public class HpGaugePosition
{
    public HP_GAUGE_TYPE type;
    public PositionFollow positionFollow;
}
