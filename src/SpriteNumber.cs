/*
 * Shows a single digit by switching a UISprite to one of ten sprite names set in the editor. The
 * sprite is cached in Awake, so SetNumber relies on Awake having run first. Both overloads accept
 * only one digit, and anything else leaves the current sprite unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class SpriteNumber : MonoBehaviour
{
    UISprite spriteTarget;

	[HideInInspector]
	public string sprite0;
	[HideInInspector]
	public string sprite1;
	[HideInInspector]
	public string sprite2;
	[HideInInspector]
	public string sprite3;
	[HideInInspector]
	public string sprite4;
	[HideInInspector]
	public string sprite5;
	[HideInInspector]
	public string sprite6;
	[HideInInspector]
	public string sprite7;
	[HideInInspector]
	public string sprite8;
	[HideInInspector]
	public string sprite9;

    void Awake()
    {
        // Cached once here; SetNumber relies on this reference and does no lookup of its own.
        spriteTarget = GetComponent<UISprite>();
    }

	/// <summary>
	/// Sets the number sprite.
	/// </summary>
	/// <param name="number">Number.</param>
    public void SetNumber(uint number)
    {
        // Only 0 to 9 match; larger values are not split into digits, e.g. 12 changes nothing.
        switch (number)
        {
            case 0:
                spriteTarget.spriteName = sprite0;
                break;
            case 1:
                spriteTarget.spriteName = sprite1;
                break;
            case 2:
                spriteTarget.spriteName = sprite2;
                break;
            case 3:
                spriteTarget.spriteName = sprite3;
                break;
            case 4:
                spriteTarget.spriteName = sprite4;
                break;
            case 5:
                spriteTarget.spriteName = sprite5;
                break;
            case 6:
                spriteTarget.spriteName = sprite6;
                break;
            case 7:
                spriteTarget.spriteName = sprite7;
                break;
            case 8:
                spriteTarget.spriteName = sprite8;
                break;
            case 9:
                spriteTarget.spriteName = sprite9;
                break;
        }
    }

	/// <summary>
	/// Sets the number sprite.
	/// </summary>
	/// <param name="number">Number.</param>
	public void SetNumber(string number)
	{
		// Matches only the exact one-character strings "0" to "9"; "07", " 7" or null change
		// nothing.
		switch (number)
		{
			case "0":
				spriteTarget.spriteName = sprite0;
				break;
			case "1":
				spriteTarget.spriteName = sprite1;
				break;
			case "2":
				spriteTarget.spriteName = sprite2;
				break;
			case "3":
				spriteTarget.spriteName = sprite3;
				break;
			case "4":
				spriteTarget.spriteName = sprite4;
				break;
			case "5":
				spriteTarget.spriteName = sprite5;
				break;
			case "6":
				spriteTarget.spriteName = sprite6;
				break;
			case "7":
				spriteTarget.spriteName = sprite7;
				break;
			case "8":
				spriteTarget.spriteName = sprite8;
				break;
			case "9":
				spriteTarget.spriteName = sprite9;
				break;
		}
	}
}
