/*
 * Holds one shared const, maxLoseCount = 3, which is compiled into every reader.
 */
using UnityEngine;

public class ChallengeConstValue
{
	public const int maxLoseCount = 3;
}
