/*
 * Points its camera and a UI texture at a render texture, or detaches both; MafiaCameraManager
 * calls these during focus out and focus in.
 */
using UnityEngine;

public class MafiaFocusOutCamera : MafiaCameraBase {

	public Camera focusOutCamera;
	public UITexture focusOutTexture;

	public void UpdateRenderTexture(RenderTexture renderTexture)
	{
		focusOutCamera.targetTexture = renderTexture;
		focusOutTexture.mainTexture = renderTexture;
	}

	public void ReleaseRenderTexture()
	{
		focusOutCamera.targetTexture = null;
		focusOutTexture.mainTexture = null;
	}
}
