/*
 * Serializable pairs of a prefab and a string id. The plain form takes any PoolableObject and the
 * generic form a chosen subclass. id defaults to empty.
 */
using System;
using UnityEngine;

namespace ObjectPools
{
    [Serializable]
    public class PoolPrefab
    {
        public PoolableObject prefab;
        public string id;

        public PoolPrefab(PoolableObject prefab, string id = "")
        {
            this.prefab = prefab;
            this.id = id;
        }
    }

    /// <summary>
    /// Serializable PoolPrefab
    /// </summary>
    [Serializable]
    public class PoolPrefab<T> where T : PoolableObject
    {
        public T prefab;
        public string id;

        public PoolPrefab(T prefab, string id = "")
        {
            this.prefab = prefab;
            this.id = id;
        }
    }
}
