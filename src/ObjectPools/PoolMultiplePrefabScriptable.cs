/*
 * Asset-menu pool prefab whose GetPrefab returns a random entry from its prefabs array, so one
 * pool key can produce different objects.
 */
using System;
using UnityEngine;

namespace ObjectPools
{
    [CreateAssetMenu(fileName = "Multi Pool Prefab", menuName = "Object pool/Multi Pool prefab")]
    public class PoolMultiplePrefabScriptable : BasePoolPrefab
    {
        #region FIELDS
        [SerializeField]
        private PoolableObject[] prefabs;

        [SerializeField]
        private int storeLimit = PoolContainers.UNLIMIT_INDEX;
        #endregion

        #region PROPERTIES

        public override int StoreLimit {
            get { return this.storeLimit; }
            set { this.storeLimit = value; }
        }
        #endregion

        #region METHODS
        public override PoolableObject GetPrefab()
        {
            // Random.Range with int arguments excludes the maximum, so with 4 prefabs the index is
            // 0 to 3. Math.Min then caps it at the last index.
            int randomIndex = UnityEngine.Random.Range(0, this.prefabs.Length);
            int useIndex = Math.Min(prefabs.Length - 1, randomIndex);

            return this.prefabs[useIndex];
        }
        #endregion
    }
}
