using UnityEngine;

/// <summary>
/// A render texture lent out by RenderTargetPool.
/// </summary>
public class RenderTarget
{
	public RenderTexture renderTexture;

	public RenderTarget(RenderTexture renderTexture)
	{
		this.renderTexture = renderTexture;
	}
}
