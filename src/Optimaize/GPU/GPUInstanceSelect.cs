using Optimaize.GPU;
using UnityEngine;

namespace Optimaize.GPU
{
    public sealed class GPUInstanceSelect
    {
        /// <summary>
        /// Example: when instancing is supported and isInverse is true, onUnsupport runs. A null
        /// callback is simply skipped.
        /// </summary>
        public static void Select(System.Action onSupport, System.Action onUnsupport, bool isInverse = false)
        {
            bool supportInstance = SystemInfo.supportsInstancing;
            if (isInverse) supportInstance = !supportInstance;
            if (supportInstance)
                onSupport?.Invoke();
            else
                onUnsupport?.Invoke();
        }

        /// <summary>
        /// Same rule as the callback form, but it returns GPUComponent or NormalComponent from the
        /// given source.
        /// </summary>
        public static T Select<T>(IGPUInstanceSelect<T> from, bool isInverse = false)
        {
            bool supportInstance = SystemInfo.supportsInstancing;
            if (isInverse) supportInstance = !supportInstance;
            return (supportInstance ? from.GPUComponent : from.NormalComponent);
        }
    }
}
