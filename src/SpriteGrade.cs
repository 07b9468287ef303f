/*
 * Sets this object's sprite to the name configured for a gun grade, looking the UISprite up lazily
 * so SetGrade works even before Awake.
 */
using UnityEngine;

[RequireComponent (typeof(UISprite))]
public class SpriteGrade : MafiaUIGrade {
    [HideInInspector]
	public string spriteNormal;
    [HideInInspector]
	public string spriteRare;
    [HideInInspector]
	public string spriteEpic;
    [HideInInspector]
	public string spriteLegendary;

	UISprite _sprite;
	public UISprite Sprite
	{
		get { 
            if(_sprite == null) {
                _sprite = gameObject.GetComponent<UISprite> ();
            }
			return _sprite; 
		}
	}

    public override void SetGrade(uint grade)
    {
		// Any value that is not one of the four gun grades falls back to spriteNormal.
		switch (grade) {
		case (uint)GunGrade.Common:
			Sprite.spriteName = spriteNormal;
			break;
		case (uint)GunGrade.Rare:
			Sprite.spriteName = spriteRare;
			break;
		case (uint)GunGrade.Epic:
			Sprite.spriteName = spriteEpic;
			break;
		case (uint)GunGrade.Legendary:
			Sprite.spriteName = spriteLegendary;
			break;
		default:
			Sprite.spriteName = spriteNormal;
			break;
		}
    }
}
