/*
 * Shows the opponent's loading progress as a percent label, which OnLoadEnd_Battle resets to "0%".
 */
using UnityEngine;

public class WaitForOpponent : MonoBehaviour
{
	public UILabel opponentLoadingPercent;

	public void OnLoadEnd_Battle()
	{
		opponentLoadingPercent.text = "0%";
	}

	public void Show(bool enable)
	{
		if (enable)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void UpdateUI(int loadingPercent)
	{
		opponentLoadingPercent.text = loadingPercent.ToString() + "%";
	}
}
