/*
 * Page-grid cell for one car that shows a NEW marker while the car's ID is in the saved "NewCar"
 * list, and removes that ID from the list once the cell becomes current.
 */
using UnityEngine;

public class CarPageGridCell : PageGridCell
{
	public GameObject objectNew;

	private CarPageGridCellData carPageCellData;
	private bool lastCurrent;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void UpdateCellData(object data)
	{
		base.UpdateCellData(data);
		carPageCellData = data as CarPageGridCellData;

		if (carPageCellData == null)
		{
			MafiaDebug.Debug.LogError("Invalid CarPageGridCellData");
			return;
		}

		// The marker is hidden first and shown only if a saved ID matches; missing or non-uint[]
		// data leaves it hidden.
		objectNew.SetActive(false);

		object loaded = GameDataManager.LoadGameData("NewCar");

		uint[] savedCarMasterIDs = loaded as uint[];
		if (savedCarMasterIDs != null)
		{
			for (int i = 0; i < savedCarMasterIDs.Length; i++)
			{
				if (savedCarMasterIDs[i] == carPageCellData.CarID)
				{
					objectNew.SetActive(true);
				}
			}
		}
	}

	public override void UpdateIndicator(bool isCurrent)
	{
		// Acts only when the state changes; lastCurrent starts false, so an initial false call
		// does nothing.
		if (isCurrent != lastCurrent)
		{
			if (isCurrent)
			{
				GameDataManager.RemoveData("NewCar", new uint[]{carPageCellData.CarID});
			}
			else
			{
				objectNew.SetActive(false);
			}

			lastCurrent = isCurrent;
		}

		base.UpdateIndicator(isCurrent);
	}
}
