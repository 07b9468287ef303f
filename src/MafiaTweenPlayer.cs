/*
 * Drives a list of NGUI tweeners as one group. It can reset them to the start and disable them, or
 * enable them and play them forward, in reverse, or toggled.
 */
using UnityEngine;

public class MafiaTweenPlayer : MonoBehaviour {

    public UITweener[] tweenList;

    public void ResetToBeginningTween()
    {
        for ( int i = 0; i < tweenList.Length; i++)
        {
            // Disabling after the reset keeps the tweens still until PlayTween or PlayReverseTween
            // enables them again.
            tweenList[i].ResetToZero();
            tweenList[i].enabled = false;
        }
    }

    public void PlayTween()
    {
        for (int i = 0; i < tweenList.Length; i++)
        {
            tweenList[i].enabled = true;
            tweenList[i].PlayForward();
        }
    }

    public void PlayReverseTween()
    {
        for (int i = 0; i < tweenList.Length; i++)
        {
            tweenList[i].enabled = true;
            tweenList[i].PlayReverse();
        }
    }

    public void ToggleTween()
    {
        for (int i = 0; i < tweenList.Length; i++)
        {
            // Unlike the play methods, this does not set enabled, so disabled tweens stay
            // disabled.
            tweenList[i].Toggle();
        }
    }
}
