/*
 * Shows a gun grade as repeated stars by making a sprite its original width times the count; the
 * second overload also swaps the sprite by quality.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class MafiaGunGrade : MonoBehaviour
{
	private UISprite starSprite;
	private int widthOrigin;

	/// <summary>
	/// The width is captured on first access, so every call multiplies the original width, not an
	/// already scaled one.
	/// </summary>
	private UISprite GradeSprite
	{
		get
		{
			if(starSprite == null)
			{
				starSprite = GetComponent<UISprite>();
				widthOrigin = starSprite.width;
			}
			return starSprite;
		}
	}
	public void SetGunGrade(int count)
    {
		GradeSprite.width = widthOrigin * count;
	}
    public void SetGunGrade(int count,uint quality)
    {
        SetGunGrade(count);
        // starSprite is set here because SetGunGrade has just read GradeSprite.
        starSprite.spriteName = DefsGun.GunPartsGradeSpriteList[quality];
    }
}
