using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen-sized render textures for cameras drawn into the interface; a returned one is lent out
/// again.
/// </summary>
public class RenderTargetPool : Singleton.SingletonWithoutMono<RenderTargetPool>
{
	const int DepthBuffer = 24;

	List<RenderTarget> _freeTargets = new List<RenderTarget>();
	List<RenderTarget> _usedTargets = new List<RenderTarget>();

	public static RenderTarget GetRenderTexture()
	{
		return Instance._Get();
	}

	/// <summary>
	/// A null target, or one lent out before ClearAll, is ignored.
	/// </summary>
	public static void RestoreRenderTexture(RenderTarget target)
	{
		if (target == null)
		{
			return;
		}
		Instance._Restore(target);
	}

	/// <summary>
	/// Releases every texture, lent out or not.
	/// </summary>
	public void ClearAll()
	{
		_Release(_freeTargets);
		_Release(_usedTargets);
	}

	RenderTarget _Get()
	{
		RenderTarget target = null;
		while (_freeTargets.Count > 0 && target == null)
		{
			target = _freeTargets[_freeTargets.Count - 1];
			_freeTargets.RemoveAt(_freeTargets.Count - 1);
			if (target.renderTexture == null)
			{
				target = null;
			}
		}

		if (target == null)
		{
			target = new RenderTarget(new RenderTexture(Screen.width, Screen.height, DepthBuffer));
		}
		_usedTargets.Add(target);
		return target;
	}

	void _Restore(RenderTarget target)
	{
		if (_usedTargets.Remove(target))
		{
			_freeTargets.Add(target);
		}
	}

	void _Release(List<RenderTarget> targets)
	{
		for (int i = 0; i < targets.Count; ++i)
		{
			if (targets[i].renderTexture != null)
			{
				Object.Destroy(targets[i].renderTexture);
			}
		}
		targets.Clear();
	}
}
