/*
 * Copies the main texture and material from another GunRenderer; the shadow texture is left
 * unchanged.
 */
using UnityEngine;

public class GunRenderer : MonoBehaviour
{
	public UITexture textureMain;
	public UITexture textureShadow;

	public void SetRenderer(GunRenderer other)
	{
		textureMain.mainTexture = other.textureMain.mainTexture;
		textureMain.material = other.textureMain.material;
	}
}
