// Stand-in for NGUI: UITexture, a widget showing one texture (kept, not drawn).
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public void SetGrayScale(bool gray)
	{
	}

	public void Release()
	{
		mainTexture = null;
	}
}
