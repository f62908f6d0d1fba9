/*
 * Asset-menu pool prefab that returns its single prefab and exposes a serialized store limit.
 */
using UnityEngine;

namespace ObjectPools
{
    [CreateAssetMenu(fileName ="Pool Prefab", menuName = "Object pool/Pool prefab")]
    public class PoolPrefabScriptable : BasePoolPrefab
    {
        [SerializeField]
        private PoolableObject prefab;

        /// <summary>
        /// UNLIMIT_INDEX, which is -1, lets the pool keep every object returned to it.
        /// </summary>
        [SerializeField]
        private int storeLimit = PoolContainers.UNLIMIT_INDEX;

        public override int StoreLimit {
            get { return this.storeLimit; }
            set { this.storeLimit = value; }
        }

        public override PoolableObject GetPrefab()
        {
            return prefab;
        }
    }
}
