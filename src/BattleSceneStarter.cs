/*
 * MonoBehaviour whose Unity Start callback has an empty body.
 */
using UnityEngine;

public class BattleSceneStarter : MonoBehaviour
{
    void Start()
    {
    }
}
