/*
 * Holds references and state for a recording UI; no behaviour is defined here.
 */
using UnityEngine;

public class RecordUI : MonoBehaviour
{
    public UILabel TimeText;
    public GameObject StopButton;
    public GameObject uiRoot;
    Coroutine _coroutine;

    bool StopButtonActive = true;
}
