/*
 * Uses the grade as an index into spriteNames and applies that sprite. When isButton is set, it
 * also sets that name as the UIButton's normal sprite so the button's normal state shows it too.
 */
using UnityEngine;

[RequireComponent (typeof(UISprite))]
public class SpriteGradeArray : MafiaUIGrade {

	[HideInInspector]
	public string[] spriteNames;

    public bool isButton;

	UISprite _sprite;
	UIButton _button;

	public UISprite Sprite
	{
		get { 
            if(_sprite == null)
            {
                _sprite = gameObject.GetComponent<UISprite>();
            }
			return _sprite; 
		}
	}

    public override void SetGrade(uint grade)
    {
        // A grade at or past the array length is logged and ignored, e.g. grade 4 with four names
        // leaves the sprite as it was.
        if(grade >= spriteNames.Length)
        {
			MafiaDebug.Debug.LogErrorFormat("SpriteGradeArray - Error gameObjectName : {0},  grade : {1}", gameObject.name, grade);
            return;
        }

        Sprite.spriteName = spriteNames[grade];

        if (isButton)
        {
            if (_button == null)
            {
                _button = gameObject.GetComponent<UIButton>();
            }

            if (_button != null)
            {
                _button.normalSprite = spriteNames[grade];
            }
        }

    }
}
