using UnityEngine;

/// <summary>
/// The wave progress shown for the whole wave: its description and the wave out of the last one.
/// </summary>
public class ProgressWaveUI : MonoBehaviour
{
	public UILabel waveDescLabel;
	public UILabel nowWaveLabel;
	public UILabel maxWaveLabel;

	public void Show(string waveDesc, string nowWaveIndex, string maxWaveIndex)
	{
		gameObject.SetActive(true);

		if (waveDescLabel != null)
			waveDescLabel.text = waveDesc;
		if (nowWaveLabel != null)
			nowWaveLabel.text = nowWaveIndex;
		if (maxWaveLabel != null)
			maxWaveLabel.text = maxWaveIndex;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
