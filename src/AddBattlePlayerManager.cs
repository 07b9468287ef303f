/*
 * Registers the sibling Unit component with the BattlePlayerManager singleton once, when Start
 * runs.
 */
using MAFIA;
using Singleton;
using UnityEngine;

[RequireComponent(typeof(Unit))]
public class AddBattlePlayerManager : MonoBehaviour
{
    void Start()
    {
        var unit = GetComponent<Unit>();
        BattlePlayerManager.Instance.AddUnit(unit);
    }
}
