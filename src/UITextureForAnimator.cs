/*
 * Copies animationTexture onto the UITexture each frame it changes, in edit mode as well as in
 * play.
 */
using UnityEngine;

[ExecuteInEditMode()]
[RequireComponent (typeof(UITexture))]
public class UITextureForAnimator : MonoBehaviour {
	public Texture animationTexture;

	private UITexture targetTexture;
	private string lastTextureName;

	// Use this for initialization
	void Start () {
		targetTexture = GetComponent<UITexture> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (animationTexture == null)
		{
			return;	
		}
		// Compares by name, so a new texture with the same name as the last one is not applied.
		if (lastTextureName != animationTexture.name)
		{
			lastTextureName = animationTexture.name;
		    targetTexture.mainTexture = animationTexture;
		}			
	}
}
