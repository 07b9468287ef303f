/*
 * Fades a headlight lens flare toward a target brightness and breaks it when a hit lands close
 * enough. TurnOn, TurnOff and Broken only set the start and target brightness. Update then eases
 * toward the target with SmoothDamp, and a broken light flashes, fades out and then deactivates
 * its GameObject.
 */
using UnityEngine;
using MAFIA;

public class HeadlightController : MonoBehaviour {

    public LensFlare lensFlare;

    private bool broken;
    private float originalBrightness;
    private float targetBrightness;
    private float brightness;
    private float currentVelocity;
    
    void Awake()
    {
        lensFlare = GetComponent<LensFlare>();
        broken = false;
        currentVelocity = 0;
        originalBrightness = targetBrightness = brightness = lensFlare.brightness;
    }

    void Update()
    {
        // Within 0.01 of the target the easing stops, and the flare keeps its last damped value
        // instead of snapping to the target.
        if (Mathf.Abs(brightness - targetBrightness) > 0.01f)
        {
            float time = broken ? 0.15f : 0.25f;
            // Dividing by timeScale keeps the fade length roughly constant in real time when the
            // game is slowed.
            brightness = Mathf.SmoothDamp(brightness, targetBrightness , ref currentVelocity,time / Time.timeScale );
            lensFlare.brightness = brightness;
            if (broken)
            {
                if (brightness <= 0.05f)
                    gameObject.SetActive(false);
            }
        }
    }

    public void CheckBroken(Vector3 point, float checkDist)
    {
        if (broken)
            return;

        if (lensFlare == null)
            return;

        if ((point - lensFlare.transform.position).magnitude < checkDist)
        {
            Broken();
        }
    }

    public void Broken()
    {
        broken = true;
        // Starting at 2.25 times the current brightness gives a brief flash before the fade to
        // zero.
        brightness = lensFlare.brightness * 2.25f;
        targetBrightness = 0.0f;
    }

    public void TurnOn()
    {
        brightness = lensFlare.brightness;
        targetBrightness = originalBrightness;
    }

    public void TurnOff()
    {
        brightness = lensFlare.brightness;
        targetBrightness = 0.0f;
    }
}
