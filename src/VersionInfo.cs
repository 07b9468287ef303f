/*
 * Writes the app version into labelVersion on enable; build type b3 shows only the version, while
 * other build types also show their name on a first line.
 */
using System;
using UnityEngine;

public class VersionInfo : MonoBehaviour
{
    public UILabel labelVersion;

    void OnEnable()
    {
        if (Singleton.Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.b3)
        {
            labelVersion.text = string.Format("Version : {0}",Application.version);
        }
        else
        {
            labelVersion.text = string.Format("Build Type : {0}\n Version : {1}", Singleton.Singleton<BuildManager>.Instance.MafiaBuildType, Application.version);
        }
    }
}
