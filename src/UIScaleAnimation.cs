using UnityEngine;

/// <summary>
/// A short punch: each Play swells the object to its scale times punchScale and back over
/// duration seconds of real time.
/// </summary>
public class UIScaleAnimation : MonoBehaviour
{
	public float punchScale = 1.2f;
	public float duration = 0.2f;

	Vector3 _baseScale;
	float _elapsed;
	bool _playing = false;

	public void Play()
	{
		// A Play during a punch restarts it from the original scale.
		if (!_playing)
			_baseScale = transform.localScale;

		_elapsed = 0f;
		_playing = true;
		enabled = true;
	}

	void Update()
	{
		if (!_playing)
			return;

		_elapsed += Time.unscaledDeltaTime;
		float ratio = duration > 0f ? Mathf.Clamp01(_elapsed / duration) : 1f;

		// Up during the first half, back down during the second.
		float swell = 1f + (punchScale - 1f) * Mathf.Sin(ratio * Mathf.PI);
		transform.localScale = _baseScale * swell;

		if (ratio >= 1f)
		{
			transform.localScale = _baseScale;
			_playing = false;
		}
	}
}
