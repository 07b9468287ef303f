/*
 * Shooter-level AI data that adds nothing to UnitAIData's danger value.
 */
using UnityEngine;

public class ShooterBaseAIData : UnitAIData
{

}
