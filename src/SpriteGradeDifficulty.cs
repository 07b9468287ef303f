/*
 * Maps a difficulty level value to one of five sprite names and applies it to the UISprite on this
 * object.
 */
using UnityEngine;

public class SpriteGradeDifficulty : MafiaUIGrade {

	[HideInInspector]
	public string spriteEasy;
	[HideInInspector]
	public string spriteNormal;
	[HideInInspector]
	public string spriteHard;
	[HideInInspector]
	public string spriteMaster;
	[HideInInspector]
	public string spriteNightmare;

	UISprite _sprite;
	public UISprite Sprite
	{
		get {
			if(_sprite==null) {
				_sprite = gameObject.GetComponent<UISprite> ();
			}
			return _sprite;
		}
	}

    public override void SetGrade(uint grade)
    {
		// Devil uses spriteNightmare, and any value outside the five levels falls back to
		// spriteNormal, the same sprite as Normal.
		switch (grade) {
			case (uint)DifficultyLevel.Easy:
				Sprite.spriteName = spriteEasy;
				break;
			case (uint)DifficultyLevel.Normal:
				Sprite.spriteName = spriteNormal;
				break;
			case (uint)DifficultyLevel.Hard:
				Sprite.spriteName = spriteHard;
				break;
			case (uint)DifficultyLevel.Master:
				Sprite.spriteName = spriteMaster;
				break;
			case (uint)DifficultyLevel.Devil:
				Sprite.spriteName = spriteNightmare;
				break;
			default:
				Sprite.spriteName = spriteNormal;
				break;
		}
    }
}
