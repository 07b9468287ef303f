/*
 * Groups the wave banner, the wave progress and the timer widgets, and gates their display on a
 * PVE flag set by SetPVEMode. ShowWaveUI and ShowUI respect the flag, while StartTimer, HideWaveUI
 * and ForceShowUI act regardless of it.
 */
using UnityEngine;
using MafiaDebug;

public class PVEUIController : MonoBehaviour
{
		public WaveUI waveUI;
		public ProgressWaveUI progressWaveUI;
		public TimerUI timerUI;

		private bool _pveMode;
	
		public void SetPVEMode (bool value)
		{
				_pveMode = value;
		}

		public void OnDisable ()
		{
				// Stops only the coroutines started on this component, not the ones running on the
				// child widgets.
				StopAllCoroutines ();
		}
	
		public void StartTimer (int totalSeconds)
		{
				timerUI.gameObject.SetActive (true);
				timerUI.StartTimer (totalSeconds);
		}

		public void HideWaveUI ()
		{
				waveUI.Hide ();
				progressWaveUI.Hide ();
		}
	
		public void ShowWaveUI (string sprite, string waveDesc, string nowWaveIndex, string maxWaveIndex, float duration)
		{
				if (_pveMode) {
						waveUI.Show (sprite, waveDesc, nowWaveIndex, maxWaveIndex, duration);
						progressWaveUI.Show (waveDesc, nowWaveIndex, maxWaveIndex);
				}
		}
	
		public void ShowUI (bool show)
		{
				// Outside PVE mode every widget is hidden, even when show is true.
				if (!_pveMode) {
						waveUI.gameObject.SetActive (false);
						progressWaveUI.gameObject.SetActive (false);
						timerUI.gameObject.SetActive (false);
				} else {
						waveUI.gameObject.SetActive (show);
						progressWaveUI.gameObject.SetActive (show);
						timerUI.gameObject.SetActive (show);
				}
		}
	
		public void ForceShowUI (bool show)
		{
				waveUI.gameObject.SetActive (show);
				progressWaveUI.gameObject.SetActive (show);
				timerUI.gameObject.SetActive (show);
		}
}
