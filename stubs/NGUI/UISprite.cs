// Stand-in for NGUI: UISprite, a widget showing a named sprite of an atlas (the name is kept; nothing is drawn).
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public void GrayScale(bool gray)
	{
	}
}
