/*
 * A MonoBehaviour that marks a scene position and registers itself with BeaconPositionManager in
 * Start. GetCategory yields the lookup key: the camera or gun-select enum name for those types,
 * otherwise the type's own name.
 */
using UnityEngine;
using Singleton;

namespace BeaconTool
{
    public class Beacon : MonoBehaviour
    {
        public BeaconType type;
        public BeaconGunCategory GunSelectCategory;
        public BeaconAgitCamera agitCameraType;
        public BeaconJackBarCamera jackBarCameraType;

        public string customName = string.Empty;

        /// <summary>
        /// Only the Gun type reports having no category.
        /// </summary>
        public static bool HasCategory(BeaconType type)
        {
            if (type == BeaconType.Gun)
                return false;

            return true;
        }

        public string GetCategory()
        {
            if (type == BeaconType.AgitCamera)
                return agitCameraType.ToString();
            else if (type == BeaconType.JackBarCamera)
                return jackBarCameraType.ToString();
            else if (type == BeaconType.GunSelect)
                return GunSelectCategory.ToString();
            else
                return type.ToString();
        }

        void Start()
        {
            Singleton<BeaconPositionManager>.Instance.RegisterBeacon(this);
        }
    }
}
