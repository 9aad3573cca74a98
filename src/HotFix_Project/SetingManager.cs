/*
 * Wraps PlayerPrefs so each setting is stored under the name of its eSetingKeys member, and
 * missing keys read back as an empty string or 0. Renaming a member therefore loses its stored
 * value.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class SetingManager : Singleton<SetingManager>
    {
        public void Save()
        {
            // Flushes modified preferences to disk.
            PlayerPrefs.Save();
        }

        public void SetString(eSetingKeys key, string value)
        {
            PlayerPrefs.SetString(key.ToString(), value);
        }
        public void SetFloat(eSetingKeys key, float value)
        {
            PlayerPrefs.SetFloat(key.ToString(), value);
        }
        public void SetInt(eSetingKeys key, int value)
        {
            PlayerPrefs.SetInt(key.ToString(), value);
        }
        public string GetString(eSetingKeys key)
        {
            return PlayerPrefs.GetString(key.ToString(), "");
        }
        public float GetFloat(eSetingKeys key)
        {
            return PlayerPrefs.GetFloat(key.ToString(), 0);
        }
        public int GetInt(eSetingKeys key)
        {
            return PlayerPrefs.GetInt(key.ToString(), 0);
        }
    }
}
