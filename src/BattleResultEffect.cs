/*
 * Coroutine that shows the victory or defeat effect object for its configured duration and then
 * hides it. It uses real time since startup, so the wait still ends when Time.timeScale is zero,
 * e.g. while paused.
 */
using System.Collections;
using UnityEngine;

public class BattleResultEffect : MonoBehaviour 
{
    public GameObject victoryEffect;

    public GameObject defeatEffect;

    public float victoryDuration;

    public float defeatDuration;

    /// <summary>
    /// Must be run with StartCoroutine or yielded from another coroutine; calling it alone does
    /// nothing.
    /// </summary>
    public IEnumerator ShowEffect(bool victory)
    {
        float start_time = Time.realtimeSinceStartup;

        if (victory)
        {
            victoryEffect.SetActive(true);

            while (Time.realtimeSinceStartup < start_time + victoryDuration)
            {
                yield return null;
            }

            victoryEffect.SetActive(false);
        }
        else
        {
            defeatEffect.SetActive(true);

            while (Time.realtimeSinceStartup < start_time + defeatDuration)
            {
                yield return null;
            }

            defeatEffect.SetActive(false);
        }
    }
}
