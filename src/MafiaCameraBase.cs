/*
 * Camera base carrying a MafiaCustomCameraType; on Start, an AgitCamera moves the matching
 * registered cameras to the default agit camera beacon, if one exists.
 */
using UnityEngine;

public class MafiaCameraBase : MonoBehaviour {

    public MafiaCustomCameraType type;

    void Start()
    {
        if (type == MafiaCustomCameraType.AgitCamera)
        {
            var beacon = BeaconTool.BeaconPositionManager.Instance.GetAgitCameraBeacon(BeaconAgitCamera.DefaultPos);

            if (null != beacon)
            {
                MafiaCameraManager.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, beacon.transform, 0.0f);
            }
        }
    }

}
