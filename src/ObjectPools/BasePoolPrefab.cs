using UnityEngine;
namespace ObjectPools
{
    /// <summary>
    /// Use This interface PoolableObject, 
    /// PoolContainer.Get<T>(IPrefab) to recognize what instanceId should i open pool with
    /// </summary>
    public abstract class BasePoolPrefab : ScriptableObject, IPoolPrefab
    {
        public abstract int StoreLimit { get; set; }
        public abstract PoolableObject GetPrefab();

        /// <summary>
        /// The asset's Unity instance ID is the pool key. It is unique among loaded objects but is
        /// not stable across sessions.
        /// </summary>
        public int InstanceId
        {
            get { return GetInstanceID(); }
        }
    }
}
