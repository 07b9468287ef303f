// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: stores each value in plain form through UnityEngine.PlayerPrefs.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Keys and values reach PlayerPrefs as given; the toolkit encrypts both, so entries it saved
    /// are not found here and each getter returns its default.
    /// </summary>
    public static class ObscuredPrefs
    {
        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetUInt(string key, uint value)
        {
            PlayerPrefs.SetInt(key, unchecked((int)value));
        }

        public static uint GetUInt(string key, uint defaultValue)
        {
            return unchecked((uint)PlayerPrefs.GetInt(key, unchecked((int)defaultValue)));
        }

        public static void SetLong(string key, long value)
        {
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetULong(string key, ulong value)
        {
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A value stored by SetLong reads back here when it is not negative.
        /// </summary>
        public static ulong GetULong(string key, ulong defaultValue)
        {
            ulong value;
            if (ulong.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.None, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        /// <summary>
        /// Stored as one string "x|y", so HasKey and DeleteKey work on the key itself.
        /// </summary>
        public static void SetVector2(string key, Vector2 value)
        {
            PlayerPrefs.SetString(key, value.x.ToString("R", CultureInfo.InvariantCulture) + "|" + value.y.ToString("R", CultureInfo.InvariantCulture));
        }

        public static Vector2 GetVector2(string key, Vector2 defaultValue)
        {
            string[] parts = PlayerPrefs.GetString(key, string.Empty).Split('|');
            float x, y;
            if (parts.Length == 2
                && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                return new Vector2(x, y);
            }
            return defaultValue;
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
