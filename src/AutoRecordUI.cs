/*
 * Holds one GameObject reference assigned in the inspector; no behavior.
 */
using UnityEngine;

public class AutoRecordUI : MonoBehaviour {

    public GameObject TargetUI;
}
