using UnityEngine;

/// <summary>
/// The wave banner: shows the wave plate and texts for the given duration, then hides itself.
/// </summary>
public class WaveUI : MonoBehaviour
{
	public UISprite plate;
	public UILabel waveDescLabel;
	public UILabel nowWaveLabel;
	public UILabel maxWaveLabel;

	private float _hideTime;

	public void Show(string sprite, string waveDesc, string nowWaveIndex, string maxWaveIndex, float duration)
	{
		gameObject.SetActive(true);

		if (plate != null)
			plate.spriteName = sprite;
		if (waveDescLabel != null)
			waveDescLabel.text = waveDesc;
		if (nowWaveLabel != null)
			nowWaveLabel.text = nowWaveIndex;
		if (maxWaveLabel != null)
			maxWaveLabel.text = maxWaveIndex;

		_hideTime = Time.time + duration;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (Time.time >= _hideTime)
		{
			Hide();
		}
	}
}
