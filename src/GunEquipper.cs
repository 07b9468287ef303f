/*
 * Toggles the driver and shooter equip objects together. Both are hidden every time the component
 * is enabled, and EquipIt shows both.
 */
using UnityEngine;

public class GunEquipper : MonoBehaviour
{
	public GameObject driverEquip;
	public GameObject shooterEquip;

	private void OnEnable()
	{
		EquipBtnsHide();
	}

	public void EquipBtnsHide()
	{
		driverEquip.SetActive(false);
		shooterEquip.SetActive(false);
	}

	private void Update()
	{
	}

	private void EquipIt()
	{
		driverEquip.SetActive(true);
		shooterEquip.SetActive(true);
	}
}
