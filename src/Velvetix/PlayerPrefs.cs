/*
 * Gives Velvetix code a static key/value store with the same call shape as Unity's PlayerPrefs,
 * passing every get, set, delete and has-key call straight to PlayerPrefsFile. Reads and writes of
 * single keys never touch SteamLinkHook. Loading and flushing wrap the file calls with a cloud
 * step, keyed by the save file name that PlayerPrefsFile reports.
 */
using PreviewLabs;
using UnityEngine;

namespace Velvetix
{
    /// <summary>
    /// Inside Velvetix this class takes precedence over UnityEngine.PlayerPrefs. Values are stored
    /// through PlayerPrefsFile, and Steam cloud sync happens only in LoadPrefsFromDisk and Flush.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Loads saved values, asking the Steam hook to load cloud data for the same file name
        /// before reading the local file.
        /// </summary>
        public static void LoadPrefsFromDisk()
        {
            // A null hook is treated as Steam not being ready: only a warning is logged, and the
            // local load still runs.
            if (SteamLinkHook.SH != null)
            {
                SteamLinkHook.SH.LoadCloudData(PlayerPrefsFile.GetSaveFileName());
            }
            else
            {
                Debug.LogWarning("Attempt to load Cloud data failed: Steam not ready.");
            }
            // The local load runs in both branches and always after any cloud request.
            PlayerPrefsFile.LoadPrefsFromDisk();
        }

        public static string GetSaveFileName()
        {
            return PlayerPrefsFile.GetSaveFileName();
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefsFile.HasKey(key);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefsFile.SetString(key, value);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefsFile.SetInt(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefsFile.SetFloat(key, value);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefsFile.SetBool(key, value);
        }

        public static string GetString(string key)
        {
            return PlayerPrefsFile.GetString(key);
        }

        /// <summary>
        /// Overloads with a default pass it through unchanged, so PlayerPrefsFile alone decides
        /// when a missing key yields the default.
        /// </summary>
        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefsFile.GetString(key, defaultValue);
        }

        public static int GetInt(string key)
        {
            return PlayerPrefsFile.GetInt(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefsFile.GetInt(key, defaultValue);
        }

        public static float GetFloat(string key)
        {
            return PlayerPrefsFile.GetFloat(key);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefsFile.GetFloat(key, defaultValue);
        }

        public static bool GetBool(string key)
        {
            return PlayerPrefsFile.GetBool(key);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefsFile.GetBool(key, defaultValue);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefsFile.DeleteKey(key);
        }

        public static void DeleteAll()
        {
            PlayerPrefsFile.DeleteAll();
        }

        /// <summary>
        /// Writes values through PlayerPrefsFile first, then passes the save file name to the cloud
        /// save, so the cloud call always comes after the local flush.
        /// </summary>
        public static void Flush()
        {
            Debug.Log("Saving Game Data");
            PlayerPrefsFile.Flush();
            // Without the hook the local flush has already happened; only the cloud save is
            // skipped, with a warning.
            if (SteamLinkHook.SH != null)
            {
                SteamLinkHook.SH.SaveCloudData(PlayerPrefsFile.GetSaveFileName());
            }
            else
            {
                Debug.LogWarning("Attempt to save Cloud data failed: Steam not ready.");
            }
        }
    }
}
