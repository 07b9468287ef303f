/*
 * Shows or hides a selection cursor on a mercenary display stand, and plays or removes the minion
 * animator standing on it.
 */
using UnityEngine;

public class MercenaryStand : MonoBehaviour
{
	public GameObject cursor;

	MafiaMinionAnimator minionAnimator;

	//---------------------------------------------------

	public void Select(bool select)
	{
		if(select)
		{
			cursor.SetActive(true);
		}
		else
		{
			cursor.SetActive(false);
		}
	}

	public void PlayChoosen()
	{
		minionAnimator.PlayShopChoosen();
	}

	/// <summary>
	/// Hides the cursor, then destroys the animator's whole GameObject if one is present.
	/// </summary>
	public void ClearMercenary()
	{
		Select(false);
		if(minionAnimator != null)
		{
			Destroy(minionAnimator.gameObject);
		}
	}
}
