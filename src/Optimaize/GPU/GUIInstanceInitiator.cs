/*
 * On Awake, raises onSupport or onUnsupport depending on whether the device supports GPU
 * instancing; isInverse swaps the two events.
 */
using Optimaize.GPU;
using UnityEngine;
using UnityEngine.Events;

namespace Optimaize.GPU
{
    public sealed class GUIInstanceInitiator : MonoBehaviour
    {
        [SerializeField]
        private bool isInverse;
        [SerializeField]
        UnityEvent onSupport;
        [SerializeField]
        UnityEvent onUnsupport;
        private void Awake()
        {
            GPUInstanceSelect.Select(onSupport.Invoke, onUnsupport.Invoke, isInverse);
        }
    }
}
