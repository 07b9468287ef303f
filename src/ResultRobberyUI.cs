/*
 * Fills a robbery result screen with a grade icon, both nicknames and an animated transfer of
 * looted money. SetLootedAmount records the amounts and starts a coroutine that waits, then counts
 * the player's total up and the opponent's total down at the same rate until the looted sum is
 * reached.
 */
using UnityEngine;
using System.Collections;
using MAFIA;

public class ResultRobberyUI : MonoBehaviour
{
	public UISprite 		gradeSprite;
	public UITexture 		myProfile;
	public UITexture 		opponentProfile;
	public UILabel 			myNick;
	public UILabel 			opponentNick;
	public UILabel 			myAmount;
	public UILabel 			opponentAmount;

	public float			delayLootingStartTime		= 1.5f;
	public float			lootingDuration				= 1f;

	private int				lootedAmount				= 0;
	private int				maxiumAmount				= 0;

	public void SetGrade(MAFIA.BattleGrade grade)
	{
		switch( grade )
		{
		case BattleGrade.S:
			gradeSprite.spriteName = "Icon_Sgrade";
			break;
		case BattleGrade.A:
			gradeSprite.spriteName = "Icon_Agrade";
			break;
		case BattleGrade.B:
			gradeSprite.spriteName = "Icon_Bgrade";
			break;
		case BattleGrade.C:
			gradeSprite.spriteName = "Icon_Cgrade";
			break;
		case BattleGrade.D:
			gradeSprite.spriteName = "Icon_Dgrade";
			break;
		}
	}

	public void SetUserProfile(string mNick, string oNick, string mProfile, string oProfile)
	{
		myNick.text = mNick;
		opponentNick.text = oNick;
	}

	public void SetLootedAmount(int amount, int max)
	{
		lootedAmount = amount;
		maxiumAmount = max;
		opponentAmount.text = maxiumAmount.ToString("N0");
		StartCoroutine( _CoroutineStartLooting( delayLootingStartTime, lootingDuration) );
	}

	private IEnumerator _CoroutineStartLooting(float delay, float duration)
	{
		yield return new WaitForSeconds(delay);
		
		float	myLootedAmount = 0f;
		float	opponentRemainAmount = (float)maxiumAmount;
		// The rate is chosen so the count finishes in about duration seconds; e.g. 3000 looted
		// over 1 second moves 3000 per second. A looted amount of zero skips the loop.
		float	speed = (float)lootedAmount / duration;

		while( myLootedAmount < lootedAmount )
		{
			myLootedAmount += speed * Time.deltaTime;
			opponentRemainAmount -= speed * Time.deltaTime;
			myAmount.text = myLootedAmount.ToString("N0");
			opponentAmount.text = opponentRemainAmount.ToString("N0");
			yield return null;
		}

		// Final values are written exactly, because the per-frame steps overshoot or leave
		// fractions.
		myAmount.text = lootedAmount.ToString("N0");
		opponentAmount.text = (maxiumAmount - lootedAmount).ToString("N0");

		yield break;
	}
}
