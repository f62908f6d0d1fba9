using UnityEngine;

/// <summary>
/// Per-user wrapper over PlayerPrefs. Every key except idUser is stored with the current user id as
/// a prefix.
/// </summary>
public class MemoryData
{
    protected static MemoryData memoryData;
    /// <summary>
    /// Set user id.
    /// </summary>
    public static string IDUser
    {
        get
        {
            // With no saved id this reads the PlayerPrefs default string for "idUser".
            return getInstance().idUser;
        }
        set
        {
            // Changing the id switches every later load and save to that user's keys. Values saved
            // under the previous id stay in PlayerPrefs.
            getInstance().idUser = value;
        }
    }
    #region function
    /// <summary>
    /// Save data.
    /// </summary>
    /// <param name="_key">key</param>
    /// <param name="_data">data</param>
    public static void SaveData(string _key, string _data)
    {
        getInstance()._SaveData(_key, _data);
    }
    /// <summary>
    /// Save data.
    /// </summary>
    /// <param name="_key">key</param>
    /// <param name="_data">data</param>
    public static void SaveData(string _key, int _data)
    {
        getInstance()._SaveData(_key, _data);
    }
    /// <summary>
    /// Save data.
    /// </summary>
    /// <param name="_key">key</param>
    /// <param name="_data">data</param>
    public static void SaveData(string _key, float _data)
    {
        getInstance()._SaveData(_key, _data);
    }
    /// <summary>
    /// Load string data.
    /// </summary>
    /// <param name="_key">key name</param>
    /// <param name="_defalut">default data value</param>
    /// <returns>string data</returns>
    public static string LoadDataString(string _key, string _defalut = "")
    {
        return getInstance()._LoadDataString(_key, _defalut);
    }
    /// <summary>
    /// Load int data.
    /// </summary>
    /// <param name="_key">key name</param>
    /// <param name="_defalut">default data value</param>
    /// <returns>int data</returns>
    public static int LoadDataInt(string _key, int _defalut = 0)
    {
        return getInstance()._LoadDataInt(_key, _defalut);
    }
    /// <summary>
    /// Load float data.
    /// </summary>
    /// <param name="_key">key name</param>
    /// <param name="_defalut">default data value</param>
    /// <returns>float data</returns>
    public static float LoadDataFloat(string _key, float _defalut = 0.0f)
    {
        return getInstance()._LoadDataFloat(_key, _defalut);
    }

    #endregion

    #region script
    public string idUser
    {
        get
        {
            // Read from PlayerPrefs on every access rather than cached, so each save and load does
            // a lookup.
            return PlayerPrefs.GetString("idUser");
        }
        set
        {
            PlayerPrefs.SetString("idUser", value);
            // Saved at once so the id is still there after the app is killed.
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// stcript 
    /// </summary>
    /// <param name="_key">key.</param>
    /// <param name="_data">data string.</param>
    protected void _SaveData(string _key, string _data)
    {
        // The stored key is the user id followed by the key. For example, user "u1" with key "vol"
        // stores under "u1vol". Plain concatenation means user "u1" with key "2x" and user "u12"
        // with key "x" share the same stored key.
        PlayerPrefs.SetString(idUser + _key, _data);
        // Saves to disk on every write. This is costly if called often within a single frame.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// stcript 
    /// </summary>
    /// <param name="_key">key.</param>
    /// <param name="_data">data int.</param>
    protected void _SaveData(string _key, int _data)
    {
        PlayerPrefs.SetInt(idUser + _key, _data);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// stcript 
    /// </summary>
    /// <param name="_key">key.</param>
    /// <param name="_data">data float.</param>
    protected void _SaveData(string _key, float _data)
    {
        PlayerPrefs.SetFloat(idUser + _key, _data);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// script
    /// </summary>
    /// <param name="_key">key.</param>
    /// <param name="_default">default data string.</param>
    /// <returns>loading data.</returns>
    protected string _LoadDataString(string _key, string _default)
    {
        return PlayerPrefs.GetString(idUser + _key, _default);
    }
    /// <summary>
    /// script
    /// </summary>
    /// <param name="_key">key.</param>
    /// <param name="_default">default data int.</param>
    /// <returns>loading data.</returns>
    protected int _LoadDataInt(string _key, int _default)
    {
        // The same key saved with a different type will not come back through this getter; the
        // default is returned.
        return PlayerPrefs.GetInt(idUser + _key, _default);
    }
    /// <summary>
    /// script
    /// </summary>
    /// <param name="_key">key.</param>
    /// <param name="_default">default data float.</param>
    /// <returns>loading data.</returns>
    protected float _LoadDataFloat(string _key, float _default)
    {
        return PlayerPrefs.GetFloat(idUser + _key, _default);
    }
    protected static MemoryData getInstance()
    {
        if (memoryData == null)
        {
            memoryData = new MemoryData();
            return memoryData;
        }
        return memoryData;
    }

    #endregion
}
