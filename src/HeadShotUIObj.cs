/*
 * Sets a label to a hit count, then turns the object off and on so its activation replays on each
 * call.
 */
using UnityEngine;

public class HeadShotUIObj : MonoBehaviour
{
    public UILabel count;
    public float disableTime = 2.0f;

    public void ShowCount(int hitCount)
    {
        if (count != null)
        {
            count.text = hitCount.ToString();
        }

        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        gameObject.SetActive(true);
    }
}
