/*
 * Shows the battle server's latency as text and as a graded sprite, refreshed every UpdateTime
 * seconds while the object is active. Enabling the object starts the refresh coroutine and
 * disabling it stops that coroutine. ShowUI therefore starts and stops updates through the
 * object's active state, with _show as an extra gate.
 */
using System.Collections;
using UnityEngine;

public class BattleServerNetworkLatency : MonoBehaviour
{
    public UILabel labelLatency;

    public SpriteGradeArray latencyGradeSprite;

    /// <summary>
    /// Ascending thresholds in milliseconds; the sprite grade is the index of the first threshold
    /// not below the latency.
    /// </summary>
    public int[] latencyGrade;

    private bool _show;

    public float UpdateTime = 1f;

    /// <summary>
    /// Starts at a value no grade can equal, so the first refresh always sets the sprite.
    /// </summary>
    private int _lastIndex = int.MaxValue;

    void OnEnable()
    {
        StartCoroutine(_UpdateLatency());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void ShowUI(bool show)
    {
        _show = show;
        gameObject.SetActive(_show);
    }

    IEnumerator _UpdateLatency()
    {

        while(true)
        {
            _LateUpdate();
            yield return new WaitForSeconds(UpdateTime);
        }
    }

    void _LateUpdate()
    {
        if (_show)
        {
            // A latency of exactly 0 is shown as "None".
            labelLatency.text = (Singleton<BattleServerClient>.Instance.Latency == 0) ? "None" : string.Format("{0}ms", Singleton<BattleServerClient>.Instance.Latency);

            // With thresholds {50,100,200}, 80 ms gives index 1. A latency above every threshold
            // leaves the index at 0.
            int gradeIndex = 0;
            for (int i = 0; i < latencyGrade.Length; ++i)
            {
                if (latencyGrade[i] >= Singleton<BattleServerClient>.Instance.Latency)
                {
                    gradeIndex = i;
                    break;
                }
            }
            if (_lastIndex != gradeIndex)
            {
                _lastIndex = gradeIndex;
                latencyGradeSprite.SetGrade((uint)_lastIndex);
            }
        }
    }
}
