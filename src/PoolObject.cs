using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Scene-lifetime key/object store on a GameObject created on demand. Setting an existing key
/// overwrites it.
/// </summary>
public class PoolObject : MonoBehaviour
{
    protected static PoolObject _instance;
    Dictionary<string, System.Object> dicObject;

    /// <summary>
    /// Set pool object.
    /// </summary>
    /// <typeparam name="T">type of object.</typeparam>
    /// <param name="_key">key pool.</param>
    /// <param name="_obj">object pool</param>
    /// <returns>set object.</returns>
    public static T SetPoolObject<T>(string _key, T _obj)
    {
        return getInstance()._SetPoolObject<T>(_key, _obj);
    }
    /// <summary>
    /// Get object in pool.
    /// </summary>
    /// <typeparam name="T">type object.</typeparam>
    /// <param name="_key">key.</param>
    /// <returns>object pool.</returns>
    public static T GetPoolObject<T>(string _key)
    {
        return getInstance()._GetPoolObject<T>(_key);
    }
    /// <summary>
    /// Check has object in pool.
    /// </summary>
    /// <param name="_key">key.</param>
    /// <returns>has.</returns>
    public static bool IsPoolObject(string _key)
    {

        return getInstance()._IsPoolObject(_key);
    }
    /// <summary>
    /// Get pool instance.
    /// </summary>
    /// <returns>instance.</returns>
    protected static PoolObject getInstance()
    {
        if (_instance == null)
        {
            // The object is not marked DontDestroyOnLoad, so a scene change destroys it and the
            // next call makes a new one.
            GameObject obj = new GameObject();
            obj.name = "PoolObject";
            _instance = obj.AddComponent<PoolObject>();
            _instance.dicObject = new Dictionary<string, object>();

        }
        return _instance;
    }
    /// <summary>
    /// Set pool object.
    /// </summary>
    /// <typeparam name="T">type of object.</typeparam>
    /// <param name="_key">key pool.</param>
    /// <param name="_obj">object pool.</param>
    /// <returns>set object.</returns>
    protected T _SetPoolObject<T>(string _key, T _obj)
    {
        if (!dicObject.ContainsKey(_key))
        {
            dicObject.Add(_key, _obj);

        }
        else
        {
            dicObject[_key] = _obj;
        }
        // The cast throws InvalidCastException when T does not match the stored object.
        return (T)dicObject[_key];
    }
    /// <summary>
    /// Get object in pool.
    /// </summary>
    /// <typeparam name="T">type object</typeparam>
    /// <param name="_key">key.</param>
    /// <returns>object pool.</returns>
    protected T _GetPoolObject<T>(string _key)
    {
        if (dicObject.ContainsKey(_key))
        {
            // Throws when the stored object is not a T. A missing key returns default(T), for
            // example null or 0.
            return (T)dicObject[_key];
        }
        return default(T);
    }
    /// <summary>
    /// Check has object in pool.
    /// </summary>
    /// <param name="_key">key.</param>
    /// <returns>has/empty</returns>
    protected bool _IsPoolObject(string _key)
    {
        return dicObject.ContainsKey(_key);
    }
    /// <summary>
    /// wheb change scene destroy
    /// </summary>
    private void OnDisable()
    {
        // Clears the contents whenever the component is disabled, not only when it is destroyed.
        dicObject = new Dictionary<string, object>();
    }

}
