/*
 * Stores GDPR values in Unity PlayerPrefs. Bools are saved as the ints 1 or 0. Any nonzero int
 * reads back as true, and a missing key reads as false.
 */
using UnityEngine;

namespace GDPR
{
    public class PlayerPrefsDataStorage : IDataStorage
    {
        public bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key, 0) != 0;
        }

        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }
    }
}
