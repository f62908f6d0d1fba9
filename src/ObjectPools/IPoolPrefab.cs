/*
 * Describes a poolable prefab: its store limit, its instance id, and the PoolableObject it
 * supplies to the pool.
 */
using Optimaize.ShareMat;
using UnityEngine;

namespace ObjectPools
{
    public interface IPoolPrefab
    {
        /// <summary>
        /// 物件最高數量
        /// </summary>
        int StoreLimit { get; set; }
        int InstanceId { get; }
        /// <summary>
        /// 取得要被放進池中的實體
        /// </summary>
        PoolableObject GetPrefab();
    }
}
