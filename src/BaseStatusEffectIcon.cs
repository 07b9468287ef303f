/*
 * Drives one status effect icon: Init resets it for reuse with a texture and a debuff marker, and
 * the gauge and count setters update it while the effect runs.
 */
using UnityEngine;

public class BaseStatusEffectIcon : MonoBehaviour
{
    public UISlider durationSlider;
    public UIBasicSprite frontIcon;
    public UIBasicSprite backIcon;
    public UILabel countLabel;
    public GameObject debuffEffect;
    public uint id;

    public void Init(Texture icon, bool buff)
    {
        countLabel.text = string.Empty;
        
        // Front and back sprites share the texture at full alpha, so a reused pooled icon starts
        // fully visible with an empty duration bar.
        frontIcon.alpha = backIcon.alpha = 1f;
        frontIcon.mainTexture = backIcon.mainTexture = icon;
        durationSlider.value = 0f;
        
        if (!buff) {
            debuffEffect.SetActive(true);
        } else {
            debuffEffect.SetActive(false);
        }
    }

    public void SetStatusEffectGauge(float ratio)
    {
        durationSlider.value = ratio;
    }

    public void SetCount(string count)
    {
        countLabel.text = count;
        NGUITools.MarkParentAsChanged(this.gameObject);
    }
}
