/*
 * Base component for pooled objects. The container sets IsRecognizeByContainer and instancePoolKey
 * when it creates an instance. It calls the empty virtual hooks: BeforeBeingUse on each Get,
 * OnAddToPool when storing, and ResetObject when the Recycle methods reuse a listed item.
 * FinishObject stores the object, or destroys it when the store limit is reached or the container
 * never created it.
 */
using System;
using UnityEngine;

namespace ObjectPools
{
    public class PoolableObject : MonoBehaviour
    {
        [SerializeField]
        private bool _isRectTransform = false;

        public bool IsRectTransform {
            get
            {
                return _isRectTransform;
            }
            set
            {
                _isRectTransform = value;
            }
        }

        internal bool IsRecognizeByContainer { get; set; }

        public int instancePoolKey
        {
            get; internal set;
        }

        public virtual void ResetObject()
        {
        }

        public virtual void BeforeBeingUse()
        {
        }

        public virtual void OnAddToPool()
        {
        }

        /// <summary>
        /// Add this Object To ObjectPool last
        /// </summary>
        public virtual void FinishObject()
        {
            PoolContainers.AddToPool(this, false);
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor.
        /// </summary>
        protected virtual void Reset()
        {
            // IsRectTransform auto set, but you can change in the Editor
            if (GetComponent<RectTransform>() != null)
            {
                IsRectTransform = true;
            }
        }

    }
}
