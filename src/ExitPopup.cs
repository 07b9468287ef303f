/*
 * Closes the popup, then asks the game to quit.
 */
using UnityEngine;
using Singleton;

public class ExitPopup : PopupBase
{
	public void ExitGame()
	{
		Close();

		Singleton<CEO>.Instance.QuitGame();
	}
}
