/*
 * Serializable pairing of a reward type with a LocalId string, so Unity can store it inside
 * serialized fields.
 */
using System;

[Serializable]
public class CashProductName
{
	public DefsReward.RewardType type;
	public string LocalId;
}
