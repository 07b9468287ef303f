/*
 * Declares a MonoBehaviour with no members, which adds no behaviour.
 */
using UnityEngine;

public class SponsorBattleChecker : MonoBehaviour {
}
