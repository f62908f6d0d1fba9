/*
 * Pooled object that exposes each lifecycle hook as a UnityEvent, so handlers set in the inspector
 * run on reset, before use, on add to pool and on finish. Each override invokes its event before
 * calling the base method. For FinishObject, this means the handlers run before the object is
 * stored or destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace ObjectPools
{
    public class PoolableObjectBridge : PoolableObject
    {

        [SerializeField]
        private EventBridge _events;

        public EventBridge events
        {
            get { return _events; }
            set { _events = value; }
        }

        public override void ResetObject()
        {
            _events.onResetObject.Invoke();
            base.ResetObject();
        }

        public override void BeforeBeingUse()
        {
            _events.beforeBeingUse.Invoke();
            base.BeforeBeingUse();
        }

        public override void OnAddToPool()
        {
            _events.onAddToPool.Invoke();
            base.OnAddToPool();
        }

        public override void FinishObject()
        {
            _events.onFinishObject.Invoke();
            base.FinishObject();
        }

        public void LogMessage(string message)
        {
            Debug.LogFormat("Message from <b>{0}</b> @ <b>{1}<b> => <b>{2}</b>", GetType().Name, name, message);
        }

        /// <summary>
        /// Scale Back to One
        /// </summary>
        public void ScaleToOne()
        {
            // ScaleToOne and EulerToZero take no arguments, so they can be picked as handlers for
            // the EventBridge events.
            transform.localScale = Vector3.one;
        }

        public void EulerToZero()
        {
            // Sets the world rotation, not the local one.
            transform.eulerAngles = Vector3.zero;
        }

        #region STRUCT

        /// <summary>
        /// Serializable so Unity shows the four events in the inspector. Because this is a struct,
        /// the events getter returns a copy, though the UnityEvent references inside still point to
        /// the same objects.
        /// </summary>
        [Serializable]
        public struct EventBridge
        {
            /// <summary>
            /// OP.ResetObject();
            /// </summary>
            [SerializeField]
            public UnityEvent onResetObject;
            /// <summary>
            /// OP.BeforeBeingUse();
            /// </summary>
            [SerializeField]
            public UnityEvent beforeBeingUse;
            /// <summary>
            /// OP.OnAddToPool();
            /// </summary>
            [SerializeField]
            public UnityEvent onAddToPool;
            /// <summary>
            /// OP.FinishObject();
            /// </summary>
            [SerializeField]
            public UnityEvent onFinishObject;
        }

        #endregion

    }
}
