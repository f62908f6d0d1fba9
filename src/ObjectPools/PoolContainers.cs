using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ObjectPools
{

    /// <summary>
    /// A monobehavior manager that can hold multiple <see cref="PoolableObject"/>
    /// </summary>
    public class PoolContainers : MonoBehaviour
    {

        #region CONSTANTS

        internal static readonly int UNLIMIT_INDEX = -1;

        #endregion

        #region STATIC PROPERTIES

        private static PoolContainers _instance;

        /// <summary>
        /// Lazy singleton: uses any container already in the scene, otherwise creates a new
        /// GameObject to hold one.
        /// </summary>
        private static PoolContainers Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<PoolContainers>();
                    if (_instance == null)
                    {
                        _instance = new GameObject("[" + typeof(PoolContainers).Name + "]").AddComponent<PoolContainers>();
                    }
                }
                return _instance;
            }
            set { _instance = value; }
        }

        #endregion

        #region STATIC

        [SerializeField, Tooltip("Rect container that use to store UI pool object")]
        private RectTransform rectTransform;

        [SerializeField, Tooltip("An object that will be create at the awake.")]
        private List<PreloadPrefab> _preloads = new List<PreloadPrefab>();

        private Dictionary<int, WorkingPrefab> _prefabs = new Dictionary<int, WorkingPrefab>();

        private Dictionary<int, Queue<PoolableObject>> _pools = new Dictionary<int, Queue<PoolableObject>>();

        #endregion

        #region PROPERTIES

        public List<PreloadPrefab> preloads { get { return _preloads; } set { _preloads = value; } }

        public Dictionary<int, Queue<PoolableObject>> pools { get { return _pools; } }

        #endregion

        #region UNITY

        private void Awake()
        {
            // A container placed in the scene replaces any instance found or created earlier.
            Instance = this;
            foreach (PreloadPrefab pair in preloads)
            {
                // Preloads from the inspector list are created before anything else asks the pool
                // for them.
                Prepare(pair, pair.count, pair.ignoreLimit);
            }
        }
        #endregion

        #region STATIC METHODS

        /// <summary>
        /// We don't recommend to use this in some callback such as OnDestroy, OnApplicationQuit
        /// Prepare Objects, with UniqueId of T, for more performunce.
        /// </summary>
        /// <param name="count"> Prepare at least.</param>
        public static void Prepare<T>(T iPrefab, int count, bool ignoreLimit = true) where T : IPoolPrefab
        {
            if (!HasPrefabOf(iPrefab))
            {
                AddPrefab(iPrefab);
            }

            int instanceId = iPrefab.InstanceId;

            // Tops the pool up to count rather than adding count. With 3 already stored and count
            // 5, two objects are created. With 6 stored, none are.
            for (int i = PoolCountOf(iPrefab); i < count; i++)
            {
                AddToPool(CreateComponent<PoolableObject>(instanceId), ignoreLimit);
            }
        }

        /// <summary>
        /// Advance prepare and add more additional count
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="iPrefab"></param>
        /// <param name="count"></param>
        public static void PrepareAdd<T>(T iPrefab, int count, bool ignoreLimit = true) where T : IPoolPrefab
        {
            // Adds on top of what is stored: 3 stored plus count 2 gives a target of 5.
            int currentCount = PoolCountOf(iPrefab);
            int target = currentCount + count;
            Prepare(iPrefab, target, ignoreLimit);
        }

        /// <summary>
        /// The Object Stored in the . ObjectPools of this <paramref name="target"/>.
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static int PoolCountOf<T>(T target) where T : IPoolPrefab
        {
            return PoolCountOf(target.InstanceId);
        }

        public static int PoolCountOf(int instanceId)
        {
            int count = 0;
            if (Instance._pools.ContainsKey(instanceId))
            {
                count = Instance._pools[instanceId].Count;
            }

            return count;
        }

        /// <summary>
        /// Is The Prefab has been added or prepared
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool HasPrefabOf<T>(T target)
        {
            IPoolPrefab iTarget = target as IPoolPrefab;

            if (iTarget != null)
            {
                return Instance._prefabs.ContainsKey(iTarget.InstanceId);
            }
            else if (target is PoolableObject)
            {
                return Instance._prefabs.ContainsKey((target as PoolableObject).GetInstanceID());
            }

            return false;
        }

        /// <summary>
        /// Set the StoreLimit, if Flush is true, set this current limit 
        /// </summary>
        /// <returns><c>true</c>, if limit of was set, <c>false</c> otherwise.</returns>
        /// <param name="iPrefab">Prefab.</param>
        /// <param name="storeLimit">
        /// `UNLIMIT_INDEX` means unlimited
        /// 0, store nothing
        /// > 0, store count how many
        /// </param>
        /// <param name="flush">If set to <c>true</c> flush.</param>
        public static bool SetLimitOf<T>(T iPrefab, int storeLimit, bool flush = true) where T : IPoolPrefab
        {
            if (Instance._prefabs.ContainsKey(iPrefab.InstanceId))
            {
                // WorkingPrefab is a struct, so the modified copy must be written back into the
                // dictionary.
                WorkingPrefab pf = Instance._prefabs[iPrefab.InstanceId];
                pf.storeLimit = storeLimit;
                Instance._prefabs[iPrefab.InstanceId] = pf;

                // Flush if current poolCount bigger than limit
                if (flush && storeLimit != UNLIMIT_INDEX && PoolCountOf(iPrefab) > storeLimit)
                {
                    Flush(iPrefab.InstanceId, storeLimit);
                }
                return true;
            }
            return false;
        }

        public static int GetLimitOf<T>(T iPrefab) where T : IPoolPrefab
        {
            return GetLimitOf(iPrefab.InstanceId);
        }

        public static int GetLimitOf(int instanceId)
        {
            if (Instance._prefabs.ContainsKey(instanceId))
            {
                return Instance._prefabs[instanceId].storeLimit;
            }

            // A prefab that was never registered is treated as having no store limit.
            return UNLIMIT_INDEX;
        }

        #region ADD TO POOL

        /// <summary>
        /// Add Object to ObjectPool, will be Stored if
        /// 1. obj is IPoolable { pool.IsPoolableObject }
        /// 2. pool have not reach PrefabContainer.LimitToStore { pool.CountInPool() } < PrefabContainer[pool.instancePoolKey].LimitToStore
        /// 
        /// </summary>
        internal static void AddToPool(PoolableObject obj, bool ignoreLimit = false)
        {
            // Destroy not PoolableObject
            if (!obj.IsRecognizeByContainer)
            {
                Destroy(obj.gameObject);
                return;
            }

            // The key ties the object back to its prefab's queue.
            int key = obj.instancePoolKey;

            // ensure has queue in pools
            if (!Instance._pools.ContainsKey(key))
            {
                Instance._pools.Add(key, new Queue<PoolableObject>());
            }


            // Preloading uses ignoreLimit so objects can be stored beyond the configured limit.
            if (ignoreLimit)
            {
                Instance.StoreToPool(obj);
                return;
            }

            int storeLimit = GetLimitOf(key);

            // if storeLimit == UNLIMIT_INDEX || poolCount < storeLimit
            if (storeLimit == UNLIMIT_INDEX || (storeLimit != UNLIMIT_INDEX && PoolCountOf(key) < storeLimit))
            {
                Instance.StoreToPool(obj);
            }
            else
            {
                Destroy(obj.gameObject);
            }
        }

        /// <summary>
        /// Enqueues the object, notifies it, deactivates it, and parents it under the UI rect when
        /// it is a UI object and a rect is set. Otherwise it goes under the container.
        /// </summary>
        private void StoreToPool(PoolableObject po)
        {
            Instance._pools[po.instancePoolKey].Enqueue(po);
            po.OnAddToPool();
            po.gameObject.SetActive(false);

            if (po.IsRectTransform && Instance.rectTransform != null)
            {
                po.GetComponent<RectTransform>().SetParent(Instance.rectTransform);
            }
            else
            {
                po.transform.parent = Instance.transform;
            }
        }
        #endregion

        /// <summary>
        /// Re-registering only swaps the link and keeps the stored limit. A new entry copies the
        /// source's StoreLimit.
        /// </summary>
        public static void AddPrefab<T>(T prefab) where T : IPoolPrefab
        {
            if (Instance._prefabs.ContainsKey(prefab.InstanceId))
            {
                WorkingPrefab worker = Instance._prefabs[prefab.InstanceId];
                worker.link = prefab;
                Instance._prefabs[prefab.InstanceId] = worker;
            }
            else
            {
                Instance._prefabs.Add(prefab.InstanceId, new WorkingPrefab(prefab));
            }
        }

        protected static T CreateComponent<T>(int key) where T : PoolableObject
        {
            if (Instance._prefabs.ContainsKey(key))
            {
                // Asks the source for its prefab each time, so a multi-prefab source can yield a
                // different prefab per instance.
                PoolableObject poolObject = Instantiate(Instance._prefabs[key].GetPrefab().gameObject).GetComponent<T>();
                poolObject.IsRecognizeByContainer = true;
                poolObject.instancePoolKey = key;
                return (T)poolObject;
            }
            else
            {
                Debug.LogError("[ObjectPool] No prefab set for type " + key);
            }
            return default(T);
        }

        public static void Flush<T>(IPoolPrefab target, int remain = 0)
        {
            Flush(target.InstanceId, remain);
        }

        /// <summary>
        /// Remove every object of target type
        /// </summary>
        public static void Flush(int id, int remain = 0)
        {
            if (!Instance._pools.ContainsKey(id)) { return; }

            Queue<PoolableObject> queue = Instance._pools[id];

            // Destroys from the front of the queue, so the oldest stored objects go first until
            // remain are left.
            while (queue.Count > remain)
            {
                Destroy(queue.Dequeue().gameObject);
            }

            // An emptied queue is removed entirely, so PoolCountOf reports 0 through its
            // missing-key path.
            if (queue.Count == 0)
            {
                Instance._pools.Remove(id);
            }
            else
            {
                Instance._pools[id] = queue;
            }
        }

        /// <summary>
        /// Recycle Items to Queue or Get Item with key from pool, <paramref name="forEach"/> let you set everything
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="storeList"></param>
        /// <param name="prefab"></param>
        /// <param name="useCount"></param>
        /// <param name="forEach">(int index, T item) 
        /// use <paramref name="index"/> and <paramref name="item"/> to set all stuff</param>
        /// <param name="onGetNew"></param>
        /// <param name="onFinishObject"></param>
        public static void RecycleOrGet<T>(ref List<T> storeList, IPoolPrefab prefab, int useCount, Action<int, T> forEach,
            Action<T> onGetNew = null, Action<T> onFinishObject = null) where T : PoolableObject
        {
            // Reuses the first items of storeList, fetches more from the pool when short, then
            // finishes the surplus. For example, 5 stored with useCount 3 resets and reuses 3, and
            // finishes items 3 and 4.
            if (storeList == null) storeList = new List<T>();

            int count = 0;
            for (; count < useCount; count++)
            {
                T table;
                if (count < storeList.Count)
                {
                    table = storeList[count];
                    table.ResetObject();
                }
                else
                {
                    table = Get<T>(prefab);
                    onGetNew?.Invoke(table);
                    storeList.Add(table);
                }

                forEach(count, table);
            }

            // Recycle Objects
            int finishCount = storeList.Count - count;
            // Always removes at the same index: each removal shifts the next surplus item down
            // into it.
            for (; finishCount > 0; finishCount--)
            {
                storeList[count].FinishObject();
                onFinishObject?.Invoke(storeList[count]);
                storeList.RemoveAt(count);
            }
        }

        /// <summary>
        /// Recycle Items to Queue or Get Item with key from pool, <paramref name="forEach"/> bind every stuffs
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="storeList"></param>
        /// <param name="prefab"></param>
        /// <param name="values"></param>
        /// <param name="forEach">(int index, T item, V value) 
        /// use <paramref name="index"/>, <paramref name="item"/> and <paramref name="value"/> to set all stuff</param>
        /// <param name="onGetNew"></param>
        /// <param name="onFinishObject"></param>
        public static void RecycleOrGetToAssign<T, V>(ref List<T> storeList, V[] values, IPoolPrefab prefab, Action<int, T, V> forEach,
            Action<T> onGetNew = null, Action<T> onFinishObject = null) where T : PoolableObject
        {
            if (storeList == null) storeList = new List<T>();

            int count = 0;
            // The list ends up exactly as long as values, with item i bound to values[i].
            foreach (var value in values)
            {
                T item;
                if (count < storeList.Count)
                {
                    item = storeList[count];
                    item.ResetObject();
                }
                else
                {
                    item = Get<T>(prefab);
                    onGetNew?.Invoke(item);
                    storeList.Add(item);
                }

                forEach(count, item, value);
                count++;
            }

            // Clear Not enough targets
            int finishCount = storeList.Count - count;
            // Surplus items are finished first, then handed to onFinishObject, then removed from
            // the list.
            for (; finishCount > 0; finishCount--)
            {
                storeList[count].FinishObject();
                onFinishObject?.Invoke(storeList[count]);
                storeList.RemoveAt(count);
            }

        }

        /// <summary>
        /// Recycle Items to Queue or Get Item with key from pool, <paramref name="forEach"/> bind every stuffs
        /// </summary>
        public static void RecycleOrGetToAssign<T, V>(ref List<T> storeList, IEnumerable<V> values, IPoolPrefab prefab, Action<T> onGetNew, Action<T, V> forEach)
            where T : PoolableObject
        {
            if (storeList == null) storeList = new List<T>();

            int count = 0;
            foreach (var value in values)
            {
                T go;
                if (count < storeList.Count)
                {
                    go = storeList[count];
                    // reset to assign
                    go.ResetObject();
                }
                else
                {
                    go = Get<T>(prefab);
                    onGetNew?.Invoke(go);
                    storeList.Add(go);
                }

                forEach(go, value);
                count++;
            }

            // Clear Not enough targets
            int finishCount = storeList.Count - count;
            // This overload has no finish callback; surplus items only go back through
            // FinishObject.
            for (; finishCount > 0; finishCount--)
            {
                storeList[count].FinishObject();
                storeList.RemoveAt(count);
            }
        }

        /// <summary>
        /// Dequeue Objects array storing in Pool by instanceId
        /// note that if count > current pool amount, it will auto create lack of amount of Objects
        /// </summary>
        public static PoolableObject[] GetObjects(IPoolPrefab iPrefab, int count)
        {
            return Gets<PoolableObject>(iPrefab, count);
        }

        /// <summary>
        /// Dequeue Objects Array storing in pool by instanceId
        /// note that if count > current pool amount, it will auto create lack of amount of Objects
        /// </summary>
        public static T[] Gets<T>(IPoolPrefab iPrefab, int count) where T : PoolableObject
        {
            // The first Get goes through the IPoolPrefab overload, which registers the prefab. The
            // rest reuse its id.
            T[] array = new T[count];
            if (count == 0) { return array; }
            array[0] = Get<T>(iPrefab);

            // Init not null,
            if (array[0] != null)
            {
                for (int i = 1; i < array.Length; i++)
                {
                    array[i] = Get<T>(iPrefab.InstanceId);
                }
            }

            return array;
        }

        /// <summary>
        /// Dequeue Pool[iPrefab.InstanceId]
        /// </summary>
        /// <param name="iPrefab"></param>
        public static PoolableObject GetObject(IPoolPrefab iPrefab)
        {
            return Get<PoolableObject>(iPrefab);
        }

        public static T Get<T>(IPoolPrefab iPrefab) where T : PoolableObject
        {
            if (!HasPrefabOf(iPrefab))
            {
                AddPrefab(iPrefab);
            }

            return Get<T>(iPrefab.InstanceId);
        }

        internal static T Get<T>(int instanceId) where T : PoolableObject
        {
            T poolObject = default(T);
            if (Instance._pools.ContainsKey(instanceId))
            {
                // Skips queued entries Unity has already destroyed, then falls back to creating a
                // new instance.
                while (poolObject == null && Instance._pools[instanceId].Count > 0)
                {
                    PoolableObject _rawObj = Instance._pools[instanceId].Dequeue();
                    if (_rawObj != null)
                    {
                        poolObject = _rawObj.GetComponent<T>();
                    }
                }

                if (poolObject == null)
                {
                    poolObject = CreateComponent<T>(instanceId);
                }
            }
            else
            {
                poolObject = CreateComponent<T>(instanceId);
            }

            // Detaches from the container so the caller gets an unparented object.
            if (poolObject.IsRectTransform)
            {
                poolObject.GetComponent<RectTransform>().SetParent(null);
            }
            else
            {
                poolObject.transform.SetParent(null);
            }

            // BeforeBeingUse runs while the object is still inactive. Activation follows, so
            // OnEnable sees the prepared state.
            poolObject.BeforeBeingUse();
            poolObject.gameObject.SetActive(true);
            return poolObject;
        }

        #endregion
    }

    /// <summary>
    /// 設定自己需要的腳本，可設定 Input, Prepare Object 數量
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class PoolObjectSetting<T> : MonoBehaviour where T : PoolableObject
    {
        [SerializeField]
        private BasePoolPrefab prefab;

        [SerializeField]
        private int prepareCount = 0;

        protected virtual void Awake()
        {
            if (prepareCount > 0)
            {
                PoolContainers.Prepare(prefab, prepareCount);
            }
        }

        protected abstract void SettingObject(T obj);

        /// <summary>
        /// Fetches from the pool and runs the subclass setup before returning.
        /// </summary>
        public T Get()
        {
            T item = GetFromPool();
            SettingObject(item);
            return item;
        }

        protected T GetFromPool() { return PoolContainers.Get<T>(prefab); }
    }
}
