/*
 * Popup that closes itself one second after opening ends.
 */
using UnityEngine;

public class GameStartWaitPopup : PopupBase
{
    public override void OnOpenEnd()
    {
        // Invoked by method name, so renaming Close breaks this call without a compile error.
        Invoke("Close", 1f);
        base.OnOpenEnd();
    }
}
