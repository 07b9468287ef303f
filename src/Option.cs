/*
 * Holds player settings as public fields, loads them from MafiaPlayerPrefs in Awake with the field
 * initializers as defaults, and writes them back in Save.
 */
using UnityEngine;
using Singleton;

public class Option : Singleton<Option>
{
    public enum AimType
    {
        DPad,
        Tilt,
        AUTO
    };

    public AimType aimType = AimType.DPad;
    public float Sensitivity = 70;
    public float ZoomSensitivity = 70;

    /// <summary>
    /// Linear scale.
    /// </summary>
    public float bgmVolume = 1.0f;
    /// <summary>
    /// Decibel scale.
    /// </summary>
    public float bgmVolumeDecibel
    {
        get
        {
            // Converted on each read from the linear bgmVolume, so only the linear value is
            // stored.
            return Util.LinearToDecibel(bgmVolume);
        }
    }
    /// <summary>
    /// Linear scale.
    /// </summary>
    public float sfxVolume = 1.0f;
    /// <summary>
    /// Decibel scale.
    /// </summary>
    public float sfxVolumeDecibel
    {
        get
        {
            return Util.LinearToDecibel(sfxVolume);
        }
    }

    public int HandleType = 0;

    public string matchGroup = MAFIA.MATCH_GROUP.GROUP_1.ToString();

    public bool enableVibration = true;
    public bool enableEmoticon = true;
    public bool enableFriendlyBattle = true;

    public bool showFPS = false;
    public GameObject objectFPS;

    public bool enableSafeBattery = false;

    void Awake()
    {
        if (MafiaPlayerPrefs.HasKey("AimType"))
        {
            // Guarded by HasKey so a missing key keeps the DPad default; the stored int is cast
            // straight to AimType, e.g. 1 gives Tilt.
            aimType = (AimType)MafiaPlayerPrefs.GetInt("AimType");
        }

        bgmVolume = MafiaPlayerPrefs.GetFloat("BGMVolume", bgmVolume);
        sfxVolume = MafiaPlayerPrefs.GetFloat("SFXVolume", sfxVolume);

        Sensitivity = MafiaPlayerPrefs.GetFloat("Sensitivity", Sensitivity);
        ZoomSensitivity = MafiaPlayerPrefs.GetFloat("ZoomSensitivity", ZoomSensitivity);
        HandleType = MafiaPlayerPrefs.GetInt("HandleType", HandleType);
        matchGroup = MafiaPlayerPrefs.GetString("GStarMatchGroup", matchGroup);

        enableVibration = MafiaPlayerPrefs.GetBool("EnableVibration", enableVibration);
        enableEmoticon = MafiaPlayerPrefs.GetBool("EnableEmoticon", enableEmoticon);
        enableFriendlyBattle = MafiaPlayerPrefs.GetBool("EnableFriendlyBattle", enableFriendlyBattle);

        enableSafeBattery = MafiaPlayerPrefs.GetBool("EnableSafeBattery", enableSafeBattery);

        // Goes through UpdateFPS so the FPS object's visibility matches the loaded flag; objectFPS
        // must be assigned or this throws.
        UpdateFPS(MafiaPlayerPrefs.GetBool("ShowFPS", showFPS));
    }

    /// <summary>
    /// Writes every setting that Awake loads, including ShowFPS, so a value changed at runtime
    /// persists only after this is called.
    /// </summary>
    public void Save()
    {
        // Awake and Save use the same key strings; renaming a key on one side only makes saved
        // values stop loading.
        MafiaPlayerPrefs.SetInt("AimType", (int)aimType);
        MafiaPlayerPrefs.SetFloat("SFXVolume", sfxVolume);
        MafiaPlayerPrefs.SetFloat("BGMVolume", bgmVolume);
        MafiaPlayerPrefs.SetFloat("Sensitivity", Sensitivity);
        MafiaPlayerPrefs.SetFloat("ZoomSensitivity", ZoomSensitivity);
        MafiaPlayerPrefs.SetInt("HandleType", HandleType);
        MafiaPlayerPrefs.SetString("GStarMatchGroup", matchGroup);
        MafiaPlayerPrefs.SetBool("ShowFPS", showFPS);

        MafiaPlayerPrefs.SetBool("EnableVibration", enableVibration);
        MafiaPlayerPrefs.SetBool("EnableEmoticon", enableEmoticon);
        MafiaPlayerPrefs.SetBool("EnableFriendlyBattle", enableFriendlyBattle);

        MafiaPlayerPrefs.SetBool("EnableSafeBattery", enableSafeBattery);
    }

    /// <summary>
    /// Keeps the flag and the FPS object's active state together; use this rather than setting
    /// showFPS directly.
    /// </summary>
    public void UpdateFPS(bool value)
    {
        showFPS = value;
        objectFPS.SetActive(value);
    }
}
