/*
 * Serializable entry in the PoolContainers preload list. Awake prepares count objects of prefab
 * and stores them past the store limit when ignoreLimit is true.
 */
using System;
using UnityEngine;

namespace ObjectPools
{
    /// <summary>
    /// PrefabContainer.Awake 時會依照 count 去 PreUpdate都會傳入 prefab
    /// </summary>
    [Serializable]
    public class PreloadPrefab : IPoolPrefab
    {
        public BasePoolPrefab prefab;
        public int count;

        [Tooltip("Ignore original limit")]
        public bool ignoreLimit = true;

        /// <summary>
        /// The id comes from the wrapped asset, so preloaded objects join the same pool as direct
        /// requests for that asset.
        /// </summary>
        public int InstanceId
        {
            get { return prefab.InstanceId; }
        }

        public int StoreLimit
        {
            get { return prefab.StoreLimit; }
            set { prefab.StoreLimit = value; }
        }

        public PoolableObject GetPrefab()
        {
            return prefab.GetPrefab();
        }
    }
}
