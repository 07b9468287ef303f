/*
 * Shows or hides its own GameObject, either at once or 0.2 seconds later through Invoke. Each call
 * first cancels any pending delayed change, so the most recent request always wins.
 */
using UnityEngine;

public class Closer : MonoBehaviour
{
    private bool reservedShow = true;

    public void Open()
    {
        CancelInvoke("Delay");
        gameObject.SetActive(true);
    }

    public void Close()
    {
        CancelInvoke("Delay");
        gameObject.SetActive(false);
    }

    public void Toggle()
    {
        if (gameObject.activeSelf)
            Close();
        else
            Open();
    }

    public void DelayOpen()
    {
        CancelInvoke("Delay");

        // Stored so that Delay, which Invoke calls without arguments, knows whether to show or
        // hide when the delay ends.
        reservedShow = true;
        Invoke("Delay", 0.2f);
    }

    public void DelayClose()
    {
        CancelInvoke("Delay");

        reservedShow = false;
        Invoke("Delay", 0.2f);
    }

    private void Delay()
    {
        gameObject.SetActive(reservedShow);
    }
}
