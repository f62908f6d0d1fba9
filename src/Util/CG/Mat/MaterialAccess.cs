/*
 * Picks shared or instance materials from a MeshRenderer: instance materials only in play mode
 * with alwayUseShared false, and shared ones otherwise. In Unity, reading material or materials
 * creates per-renderer copies, while shared materials are the assets every renderer uses.
 */
using UnityEngine;
namespace Util.CG.Mat
{
    public class MaterialAccess
    {
        public bool alwayUseShared;

        public MaterialAccess (bool alwayUseShared) 
        {
            this.alwayUseShared = alwayUseShared;
        }

        public Material[] GetMaterials(MeshRenderer renderer) 
        {
            if (alwayUseShared)
                return renderer.sharedMaterials;
            else if (Application.isPlaying)
                return renderer.materials;
            else
                return renderer.sharedMaterials;
        }
        public Material GetMaterial(MeshRenderer renderer)
        {
            if (alwayUseShared)
                return renderer.sharedMaterial;
            else if (Application.isPlaying)
                return renderer.material;
            else
                return renderer.sharedMaterial;
        }
    }
}
