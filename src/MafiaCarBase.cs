/*
 * Holds inspector references to the effect prefabs for a car's final explosion and three crash
 * stages.
 */
using UnityEngine;

public class MafiaCarBase : MonoBehaviour 
{

    public GameObject endBoomEff;

    [Tooltip ("첫번째 폭발 타이어 고장")]
    public GameObject crash1BoomEff;

    [Tooltip ("두번째 창문 파괴")]
    public GameObject crash2BoomEff;

    [Tooltip("세번째 전체 메쉬 교체")]
    public GameObject crash3BoomEff;
   
}
