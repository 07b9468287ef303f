/*
 * Camera image effect that copies the ramp texture, ramp offset and gray ratio into its shader
 * material on every rendered frame, then blits the source image through that material into the
 * destination.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace CustomEffect
{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Color Adjustments/CustomGrayscale")]
	public class CustomGrayscale : ImageEffectBase {

		public Texture textureRamp;
		public float rampOffset;

		/// <summary>
		/// Sent to the shader as _Ratio on each frame, so changes take effect on the next render.
		/// </summary>
		public float grayRatio;

		// Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination) {
			material.SetTexture("_RampTex", textureRamp);
			material.SetFloat("_RampOffset", rampOffset);
			material.SetFloat ("_Ratio", grayRatio);

			Graphics.Blit (source, destination, material);
		}
	}
}
