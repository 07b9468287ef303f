/*
 * Shows a car's score, greyed out when given only master data and in normal colours for an owned
 * car record.
 */
using MasterData;
using UnityEngine;

	public class CarScore : MonoBehaviour
	{
		public UISprite spriteIcon;
		public UIDisableLabel labelScoreName;
		public UIDisableLabel labelScore;

		public void UpdateScore(MasterCarInfo masterCar)
		{
			spriteIcon.GrayScale(true);
			labelScoreName.SetDisable(true); 
			labelScore.SetDisable(true);
			// Flooring before "N0" keeps the score from rounding up: 1234.9 shows as "1,234".
			labelScore.Label.text = Mathf.Floor(masterCar.GetCarScore()).ToString("N0");
		}

		public void UpdateScore(WAS_CarInfo wasCar)
		{
			spriteIcon.GrayScale(false);
			labelScoreName.SetDisable(false); 
			labelScore.SetDisable(false);
			labelScore.Label.text = Mathf.Floor(wasCar.GetCarScore()).ToString("N0");
		}
	}
