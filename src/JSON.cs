using UnityEngine;

/// <summary>
/// Thin wrapper over JsonUtility behind a lazily created shared instance. It has the same limits as
/// JsonUtility, which serializes only serializable fields and does not take a top-level array.
/// </summary>
public class JSON
{
    public static JSON instance;

    /// <summary>
    /// get instance
    /// </summary>
    public static JSON getInstance
    {
        get
        {
            // Lazy creation with no locking, meant for use from the Unity main thread.
            if (instance == null)
            {
                instance = new JSON();
            }
            return instance;
        }
    }
    /// <summary>
    /// Create json string
    /// </summary>
    /// <typeparam name="T">data type</typeparam>
    /// <param name="_dataClass">your class data</param>
    /// <returns>json string</returns>
    public static string Create<T>(T _dataClass)
    {
        return getInstance._Create<T>(_dataClass);
    }
    /// <summary>
    /// load data json string
    /// </summary>
    /// <typeparam name="T">data type to change</typeparam>
    /// <param name="_strJSON">your json string</param>
    /// <returns>your data type</returns>
    public static T Load<T>(string _strJSON)
    {
        return getInstance._Load<T>(_strJSON);
    }
    /// <summary>
    /// Create json string
    /// </summary>
    /// <typeparam name="T">data type</typeparam>
    /// <param name="_data">your class data</param>
    /// <returns>json string</returns>
    protected string _Create<T>(T _data)
    {
        return JsonUtility.ToJson(_data);
    }
    /// <summary>
    /// load data json string
    /// </summary>
    /// <typeparam name="T">data type to change</typeparam>
    /// <param name="_str">your json string</param>
    /// <returns>your data type</returns>
    protected T _Load<T>(string _str)
    {
        // Returns whatever JsonUtility produces for this input. No error handling is added here.
        return JsonUtility.FromJson<T>(_str);
    }
}
