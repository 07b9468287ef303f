/*
 * Mirrors the throw sensitivity and fly-time values of BattleTestOptionManager in two text inputs,
 * fills them on Start and parses them back to floats in the two Set methods.
 */
using UnityEngine;
using MAFIA;
using Singleton;

public class BattleTestOption_Ctrl : MonoBehaviour
{
    public UIInput throwSensitive;
    public UIInput throwFlyTime;

    void Start()
    {
        throwSensitive.value = BattleTestOptionManager.Instance.throwSensitive.ToString();
        throwFlyTime.value = BattleTestOptionManager.Instance.throwFlyTime.ToString();
    }
    public void SetThrowSensitive()
    {
        BattleTestOptionManager.Instance.throwSensitive = System.Convert.ToSingle(throwSensitive.value);
    }
    public void SetThrowFlyTime()
    {
        BattleTestOptionManager.Instance.throwFlyTime = System.Convert.ToSingle(throwFlyTime.value);
    }
}
