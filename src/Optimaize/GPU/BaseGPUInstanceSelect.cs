/*
 * Holds two alternative components, one for hardware with GPU instancing and one for hardware
 * without it. SelectComponent returns the one that matches SystemInfo.supportsInstancing, with
 * inverseSupportValue flipping the choice. When disableUnsupportOnAwake is set, Awake disables the
 * component that does not match.
 */
using UnityEngine;

namespace Optimaize.GPU
{
    public abstract class BaseGPUInstanceSelect<T> : MonoBehaviour, IGPUInstanceSelect<T> where T : MonoBehaviour
    {
        [SerializeField]
        private bool disableUnsupportOnAwake = true;

        [Header("Component")]
        [Tooltip("Component to be use when GPU instance is support")]
        [SerializeField]
        T gpuComponent;
        [Tooltip("Component to be use when GPU instance is NOT support")]
        [SerializeField]
        T normalComponent;
        [SerializeField]
        bool inverseSupportValue;

        public T GPUComponent { get => gpuComponent; }
        public T NormalComponent { get => normalComponent; }
        public T SelectComponent { get => GPUInstanceSelect.Select(this, inverseSupportValue); }

        protected virtual void Awake()
        {
            if (disableUnsupportOnAwake)
            {
                // Passing the inverted flag returns the component that SelectComponent would not
                // choose.
                T unsupportComponent = GPUInstanceSelect.Select(this, !inverseSupportValue);
                if (unsupportComponent != null)
                    unsupportComponent.enabled = false;
            }
        }
    }
}
