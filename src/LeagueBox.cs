/*
 * Wraps a box model's render-texture setup and two animator triggers; disabling the object calls
 * Restore on the render object.
 */
using UnityEngine;

public class LeagueBox : MonoBehaviour
{
	public CameraRenderObject renderObject;
	public Animator animator;

	public void Init(UITexture renderTexture)
	{
		renderObject.SetTextureAndCreateMaterial(renderTexture);
	}

	public void PlayAppear()
	{
		animator.SetTrigger("TrigAppear");
	}

	public void PlayClose()
	{
		animator.SetTrigger("TrigClose");
	}

	void OnDisable()
	{
		renderObject.Restore();
	}
}
