using UnityEngine;

/// <summary>
/// Values are bit flags so several types can be combined into one mask; CameraEnable and CameraMove
/// match registered cameras by mask.
/// </summary>
public enum MafiaCustomCameraType {
	AnimateCamera = 1 << 0,
	BackCamera = 1 << 2,
	AgitCamera = 1 << 3,
	all = AnimateCamera | BackCamera | AgitCamera,
}

public class MafiaCameraBase : MonoBehaviour {

    public MafiaCustomCameraType type;

    void Start()
    {
        if (type == MafiaCustomCameraType.AgitCamera)
        {
            // Snaps the agit camera to its default beacon on start, with zero tween time.
            var beacon = BeaconTool.BeaconPositionManager.Instance.GetAgitCameraBeacon(BeaconAgitCamera.DefaultPos);

            if (null != beacon)
            {
                MafiaCameraManager.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, beacon.transform, 0.0f);
            }
        }
    }

}
