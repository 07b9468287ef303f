/*
 * Skin grid that shows the chosen car on a scene CarStand and lists its skins for preview.
 * SetCarInfo finds the stand once, remembers its starting rotation and rebuilds the grid through
 * UpdateCarSkin; selecting a cell swaps the skin on the stand. The IDs still marked NEW are loaded
 * on enable, trimmed as skins are selected, and saved on disable, pause and quit.
 */
using System.Collections.Generic;
using System.Linq;
using MasterData;
using Singleton;
using UnityEngine;

public class CarSkinInfo : GridBase
{
	private CarStand _carStand;
	private uint _currentCarID;
	private bool _isPurchasedCar;
	private int skinIndex = -1;

	private Vector3 _carStandRotateOrigin;

	private List<uint> _newCarSkinSavedData;

	private void OnEnable()
	{
		base.OnEnable();
		_LoadNewCarSkinData();
	}

	private void OnDisable()
	{
		_SaveNewCarSkinData();
	}

	private void OnApplicationQuit()
	{
		_SaveNewCarSkinData();
	}

	private void OnApplicationPause()
	{
		_SaveNewCarSkinData();
	}


	public void InitCarStand()
	{
		if (_carStand != null)
		{
			_carStand.transform.localEulerAngles = _carStandRotateOrigin;
		}
	}

	/// <summary>
	/// Saves under "NewCarSkin"; removals made through RemoveNewCarSkin persist only once this
	/// runs.
	/// </summary>
	private void _SaveNewCarSkinData()
	{
		GameDataManager.SaveGameData("NewCarSkin", _newCarSkinSavedData.ToArray());
	}

	private void _LoadNewCarSkinData()
	{
		uint[] loaded = SLUD.LoadSavedNewRewardData(DefsReward.RewardType.CAR_SKIN);

		if (loaded != null)
		{
			_newCarSkinSavedData = new List<uint>(loaded);
		}
		else
		{
			_newCarSkinSavedData = new List<uint>();
		}
	}
	public bool IsNewCarSkin(uint carSkinID)
	{
		return _newCarSkinSavedData.Contains(carSkinID);
	}

	public void RemoveNewCarSkin(uint carSkinID)
	{
		_newCarSkinSavedData.Remove(carSkinID);
	}

	public void SetCarInfo(uint carID)
	{
		// The first call looks up the stand and records its rotation as the origin, and if no
		// stand exists nothing else is updated. Later calls reset the stand to that origin.
		if (_carStand == null)
		{
			_carStand = FindObjectOfType<CarStand>();
			if (_carStand == null)
			{
				return;
			}
			else
			{
				_carStandRotateOrigin = _carStand.transform.localEulerAngles;
			}
		}
		else
		{
			_carStand.transform.localEulerAngles = _carStandRotateOrigin;
		}

		_currentCarID = carID;
		UpdateCarSkin();
	}

	private void UpdateCarSkin()
	{
		var masterCarInfo = MasterTable.Instance.GetMasterCarInfo(_currentCarID, 1);
		_carStand.SetCar(masterCarInfo.DefaultSkin_TCarSkin_ID);

		_isPurchasedCar = Singleton<LocalUserData>.Instance.IsPurchasedCar(_currentCarID);
		// The previous cells are always cleared; the grid is refilled only for owned vehicles with
		// shop skins.
		ClearChilds();
		if (_isPurchasedCar && MasterTableClassified.Instance.shop_car_skin_classified.ContainsKey(_currentCarID))
		{
			var cells = new List<CarSkinButtonData>();
			// The default skin always comes first, ahead of the shop skins.
			cells.Add(new CarSkinButtonData(masterCarInfo.DefaultSkin_TCarSkin_ID, IsNewCarSkin(masterCarInfo.DefaultSkin_TCarSkin_ID)));
			cells.AddRange(MasterTableClassified.Instance.shop_car_skin_classified[_currentCarID].Select(x => new CarSkinButtonData(x.CarSkinID_TCarSkin_ID, IsNewCarSkin(x.CarSkinID_TCarSkin_ID))).ToArray());
			AddCells(cells);
		}
	}

	public override void ProcessGridBaseEvent(GridCellBase cell, GridBaseEvent gridEvent)
	{
		var button = cell as CarSkinButton;
		switch (gridEvent)
		{
			case GridBaseEvent.Select:
				_carStand.SetCar(button.CarSkinID);
				for (int i = 0; i < cellList.Count; i++)
				{
					if (cellList[i] != cell)
					{
						cellList[i].ProcessGridCellEvent(GridCellEvent.UnSelect);
					}
				}	
				RemoveNewCarSkin(button.CarSkinID);
				// NEW 제거
				break;
		}
	}

	public void DragEnd()
	{

	}

	public void Drag(Vector2 delta)
	{
		if (_carStand == null)
		{
			return;
		}

		// A horizontal drag spins the stand about its up axis against delta.x, one degree per
		// unit: a drag of 10 turns it by -10 degrees.
		_carStand.transform.Rotate(Vector3.up, -delta.x);
	}
}
