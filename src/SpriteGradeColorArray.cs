/*
 * Tints the UISprite with the color at the grade's index in gradeColor.
 */
using UnityEngine;

[RequireComponent (typeof(UISprite))]
public class SpriteGradeColorArray : MafiaUIGrade {

	public Color[] gradeColor;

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
        // An out-of-range grade is logged and leaves the current color in place.
        if(grade >= gradeColor.Length)
        {
            MafiaDebug.Debug.LogErrorFormat("SpriteGradeColorArray - Error gameObjectName : {0},  grade : {1}", gameObject.name, grade);
            return;
        }

        Sprite.color = gradeColor[grade];
    }
}
