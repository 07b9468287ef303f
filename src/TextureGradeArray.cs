/*
 * Sets the UITexture's texture to the entry at the grade's index in textureGrade.
 */
using UnityEngine;

[RequireComponent (typeof(UITexture))]
public class TextureGradeArray : MafiaUIGrade {

	public Texture[] textureGrade;
	
	UITexture _texture;
	
	public UITexture Texture
	{
		get { 
			if(_texture == null)
			{
				_texture = gameObject.GetComponent<UITexture>();
			}
			return _texture; 
		}
	}
	
	public override void SetGrade(uint grade)
	{
        // An index past the end of the array is logged and leaves the texture unchanged.
        if(grade >= textureGrade.Length)
        {
            MafiaDebug.Debug.LogErrorFormat("SpriteGradeArray - Error gameObjectName : {0},  grade : {1}", gameObject.name, grade);
            return;
        }

        Texture.mainTexture = textureGrade[grade];
	}
}
