using UnityEngine;

/// <summary>
/// Base badge that holds two flags. The dot hides the count, and a count of zero hides both.
/// </summary>
public class FamilyRedDot : MonoBehaviour
{
    public GameObject dotObject;
    public UILabel newCount;

    private bool _enableDot;
    private int _newCount;
    public void Awake()
    {
        dotObject.SetActive(false);
        newCount.gameObject.SetActive(false);
        newCount.text = "0";
    }
    /// <summary>
    /// Every setter re-runs the priority check, so the flags can be set in any order.
    /// </summary>
    protected void _EnableDot(bool enable)
    {
        _enableDot = enable;
        _CheckPriority();
    }
    protected void _SetNewCount(int count)
    {
        _newCount = count;
        _CheckPriority();
    }
    protected void _CheckPriority()
    {
        // DotObject is Priority
        if (_enableDot)
        {
            dotObject.SetActive(true);
            newCount.gameObject.SetActive(false);
        }
        else
        {
            if (0 < _newCount)
            {
                dotObject.SetActive(false);
                newCount.gameObject.SetActive(true);
                // The count display is capped at 99. For example, 150 unread shows "99".
                newCount.text = Mathf.Min(_newCount, 99).ToString();
            }
            else
            {
                dotObject.SetActive(false);
                newCount.gameObject.SetActive(false);
            }
        }
    }
    protected void _ShowRedDot()
    {
        _EnableDot(true);
    }
}
