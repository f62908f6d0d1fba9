using UnityEngine;

namespace ObjectPools
{
    /// <summary>
    /// Store in the PrefabContainer. container
    /// for multi callbacks
    /// </summary>
    internal struct WorkingPrefab : IPoolPrefab
    {
        public IPoolPrefab link;
        /// <summary>
        /// a limit how many that <paramref name="link"/> pool can store in container 
        /// </summary>
        internal int storeLimit;

        /// <summary>
        /// Delegates to the linked source, so the key is the source's id.
        /// </summary>
        public int InstanceId { get { return link.InstanceId; } }

        public int StoreLimit
        {
            get { return storeLimit; }
            set { storeLimit = value; }
        }

        public PoolableObject GetPrefab()
        {
            return link.GetPrefab();
        }

        /// <summary>
        /// The limit is copied at registration. Later changes to the source's StoreLimit do not
        /// reach this entry.
        /// </summary>
        public WorkingPrefab(IPoolPrefab iPrefab)
        {
            link = iPrefab;
            storeLimit = iPrefab.StoreLimit;
        }
    }
}
