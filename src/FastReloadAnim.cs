/*
 * Reload feedback: SetSuccessZone sizes and turns a filled sprite from the reload time, Success
 * sends a tween toward a point on a circle at the given angle, and Fail replays the fail tween.
 */
using UnityEngine;

public class FastReloadAnim : MonoBehaviour
{
    public const float SUCCESS_TIME = 0.1225f;
    


    public TweenPosition successAnim;
    public TweenPosition failAnim;
    public UISprite successZone;
    
    float successMove;
    
	
    void Awake()
    {
        successMove = successAnim.to.y;
    }
    
    public void SetSuccessZone(float totalReloadingTime)
    {
        // Example: a total of 0.329 gives fill 0.5 and a -90 degree turn.
        float percentage = 0.1645f / totalReloadingTime;

        successZone.fillAmount = percentage;
        successZone.transform.localEulerAngles = Vector3.forward * (percentage * -180);
    }


    public void Success(float angle)
    {
        Vector3 position = Vector3.zero;
        
        position.x = Mathf.Sin(angle) * -successMove;
        position.y = Mathf.Cos(angle) * successMove;

        successAnim.to = position;
        successAnim.ResetToBeginning();

        successAnim.enabled = true;
    }

    public void Fail()
    {
        failAnim.ResetToBeginning();

        failAnim.enabled = true;
    }

}
