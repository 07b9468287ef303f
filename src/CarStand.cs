/*
 * Shows one car model on a stand, keyed by master skin ID. While enabled it listens for user data
 * and builds the selected car once. Each new skin replaces the previous model: it is created
 * through ItemManager from the master table, moved to the CarStand layer and parented here with a
 * reset local transform. Its CarPinpoint components are turned off. ChangeCarMaterial either
 * applies the not-researched look or rebuilds the current skin.
 */
using UnityEngine;

public class CarStand : MonoBehaviour {
    public uint masterSkinID;

    public GameObject car;

    public bool manualLoad;

    private bool _loaded = false;

    private void OnEnable()
    {
        RadioStation.OnUserDataLoaded += SetMyCar;
    }

    private void OnDisable()
    {
        RadioStation.OnUserDataLoaded -= SetMyCar;
    }

    public void SetMyCar()
    {
        // Only the first call builds the user's car; direct SetCar calls are not limited by this
        // flag.
        if (_loaded)
            return;

        SetCar(Singleton.Singleton<LocalUserData>.Instance.selectedCar.car_skin_master_id);
        _loaded = true;
    }

    public void SetCar(uint carSkinID)
    {
        // Asking for the skin that is already shown does nothing. The else branch of
        // ChangeCarMaterial changes the stored ID first so the car with the same ID is rebuilt.
        if (carSkinID == masterSkinID)
        {
            return;
        }

        if (car != null)
        {
            Object.Destroy(car);
        }

        masterSkinID = carSkinID;

        var mcsInfo = MasterTable.Instance.GetMasterCarSkinInfo(masterSkinID);

        if (mcsInfo == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Invalid MasterCarSkin {0}", masterSkinID);
            return;
        }

        car = Singleton.Singleton<ItemManager>.Instance.CreateCar(mcsInfo);
        if (car == null)
        {
            MafiaDebug.Debug.LogErrorFormat("CreateCar Failed!! MasterCarSkin {0}", masterSkinID);
            return;
        }
        PluginUtil.SetLayerRecursive(car.gameObject, LayerMask.NameToLayer("CarStand"));

        car.transform.parent = this.transform;
        PluginUtil.InitLocalTransform(car.transform);

        var pinpoints = car.GetComponentsInChildren<CarPinpoint>();
        for (int i = 0; i < pinpoints.Length; i++)
            pinpoints[i].enabled = false;
    }

    public void ChangeCarMaterial(bool notResearched)
    {
        if (car == null)
            return;

        if (notResearched)
        {
            var mafiaCar = car.GetComponent<MafiaCar>();
            if (mafiaCar != null)
            {
                mafiaCar.ChangeMaterialNotResearched();
            }
        }
        else
        {
            var skinID = masterSkinID;
            // The bitwise complement of any uint differs from it, so the skin is always rebuilt;
            // for example, 5 becomes 4294967290.
            masterSkinID = ~skinID;
            SetCar(skinID);
        }
    }
}
