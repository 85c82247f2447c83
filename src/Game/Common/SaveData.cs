/*
 * Wraps Unity's PlayerPrefs behind a shared static instance, passing each call straight through,
 * so a missing key yields the given default.
 */
using System.Text;
using UnityEngine;

public class SaveData
{
   
    public static SaveData Instance = new SaveData();



    #region save key
    /// <summary>
    /// Key name for the last stage, used with these getters and setters.
    /// </summary>
    public const string SAVE_LAST_STAGE = "Last_Stage";

   
    #endregion 

    public float GetFloat(string key, float defaultValue = 0)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }
    public int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }
    public string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }
    public void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    /// <summary>
    /// Removes every stored preference, not only keys named in this class.
    /// </summary>
    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
    public void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    public bool ContainKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
