/*
 * Writes a master car's level, HP, armor and mobility into labels, with mobility multiplied by
 * 100, so 0.85 shows as "85".
 */
using MasterData;
using UnityEngine;

public class CarStat : MonoBehaviour
{
	public UILabel labelLevel;
	public UILabel labelHP;
	public UILabel labelArmor;
	public UILabel labelMobility;

	public void UpdateCar(MasterCarInfo car)
	{
		labelLevel.text = DefsString.ToLevelString(car.Level);
		labelHP.text = car.HP.ToString("N0");
		labelArmor.text = car.Armor.ToString("N0");
		labelMobility.text = (car.Mobility * 100).ToString("N0");
	}
}
