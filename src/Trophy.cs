/*
 * Shows a trophy count with group separators and dims the sprite to half alpha when the count is
 * zero.
 */
using UnityEngine;

public class Trophy : MonoBehaviour
{
    public UISprite spriteTrophy;
    public UILabel labelCount;

    public void SetCount(uint count)
    {
        labelCount.text = count.ToString("N0");
        spriteTrophy.alpha = count > 0 ? 1.0f : 0.5f;
    }
}
