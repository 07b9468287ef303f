/*
 * A singleton registry of scene Beacons that are registered as they start. A beacon with a
 * customName goes into customList, where a second beacon with the same name is rejected and
 * renamed. Every other beacon is indexed by type and then by its GetCategory string, and a later
 * beacon with the same key replaces the earlier one. Lookups return null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

namespace BeaconTool
{
    public class BeaconPositionManager : Singleton<BeaconPositionManager>
    {
        /// <summary>
        /// Outer key is the beacon type, and the inner key is the string from Beacon.GetCategory.
        /// </summary>
        Dictionary<BeaconType, Dictionary<string, Beacon>> beacons = new Dictionary<BeaconType, Dictionary<string, Beacon>>();

        public List<Beacon> customList = new List<Beacon>();

        /// <summary>
        /// Clears the inner dictionaries and the custom list, so Beacons must register again, as
        /// they do in Start, before lookups succeed.
        /// </summary>
        public void ClearBeacons()
        {
            foreach (KeyValuePair<BeaconType, Dictionary<string, Beacon>> dic in beacons)
            {
                dic.Value.Clear();
            }
            beacons.Clear();
            customList.Clear();
        }

        public void RegisterBeacon(Beacon beacon)
        {
            // An empty customName sends the beacon to the type index; any other name goes to
            // customList, checked by a linear scan.
            if (beacon.customName != string.Empty)
            {
                for (int i = 0; i < customList.Count; i++)
                {
                    // A duplicate name is logged, and the newer beacon gets a suffixed GameObject
                    // name but is not stored.
                    if (customList[i].customName == beacon.customName)
                    {
                        Debug.LogErrorFormat("Already exist : {0}", beacon.customName);
                        beacon.gameObject.name = beacon.gameObject.name + "_overlaped";
                        return;
                    }
                }
                customList.Add(beacon);
                beacon.gameObject.name = beacon.gameObject.name + "_resistered";
            }
            else
            {
                if (beacons.ContainsKey(beacon.type) == false)
                {
                    beacons.Add(beacon.type, new Dictionary<string, Beacon>());
                }

                // The last beacon registered for a type and category wins.
                if (beacons[beacon.type].ContainsKey(beacon.GetCategory()))
                {
                    beacons[beacon.type][beacon.GetCategory()] = beacon;
                }
                else
                {
                    beacons[beacon.type].Add(beacon.GetCategory(), beacon);
                }
            }
        }

        public Beacon GetGunSelectBeaconPosition(MasterData.WAS_GunInfo info)
        {
            if (info == null)
            {
                return null;
            }

            // A custom beacon named after the gun's Name takes priority over the category beacon
            // for its Category.
            for (int i = 0; i < customList.Count; i++)
            {
                if (customList[i].customName == info.MasterGun.Name)
                {
                    return customList[i];
                }
            }

            if (beacons.ContainsKey(BeaconType.GunSelect) && beacons[BeaconType.GunSelect].ContainsKey(info.MasterGun.Category))
            {
                return beacons[BeaconType.GunSelect][info.MasterGun.Category];
            }
            return null;
        }

        public Beacon GetBeacon(BeaconType type, string category)
        {
            if (beacons.ContainsKey(type) && beacons[type].ContainsKey(category))
            {
                return beacons[type][category];
            }
            return null;
        }

        public Beacon GetAgitCameraBeacon(BeaconAgitCamera agitCam)
        {
            return GetBeacon(BeaconType.AgitCamera, agitCam.ToString());
        }

        public Beacon GetAgitCameraBeacon(BeaconJackBarCamera barCam)
        {
            return GetBeacon(BeaconType.JackBarCamera, barCam.ToString());
        }
    }


}
