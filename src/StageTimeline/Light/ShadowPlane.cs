using ObjectPools;
using UnityEngine;

namespace StageTimeline.Light
{
    /// <summary>
    /// A pooled shadow quad; its renderer takes the shadow material.
    /// </summary>
    public class ShadowPlane : PoolableObject
    {
        public void SetMaterial(Material material)
        {
            GetComponent<Renderer>().sharedMaterial = material;
        }
    }
}
