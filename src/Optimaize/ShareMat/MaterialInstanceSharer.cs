using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Optimaize.ShareMat
{
    /// <summary>
    /// Material instances for sharing: Global gives one instance per original for the whole
    /// process, Local a fresh copy each time. Results are parallel to the originals.
    /// </summary>
    public static class MaterialInstanceSharer
    {
        static readonly Dictionary<Material, Material> shared = new Dictionary<Material, Material>();

        public static Material[] GetMaterials(Material[] originals)
        {
            Material[] result = new Material[originals.Length];
            for (int i = 0; i < originals.Length; i++)
            {
                if (originals[i] == null) continue;
                Material instance;
                if (!shared.TryGetValue(originals[i], out instance) || instance == null)
                {
                    instance = new Material(originals[i]);
                    shared[originals[i]] = instance;
                }
                result[i] = instance;
            }
            return result;
        }

        public static Material[] MakeCopyOf(MaterialShareMode mode, Material[] originals)
        {
            return originals.Select(m => m == null ? null : new Material(m)).ToArray();
        }

        public static Material[] CollectUniqueMaterials(Transform root)
        {
            return root.GetComponentsInChildren<Renderer>(true).SelectMany(r => r.sharedMaterials).Where(m => m != null).Distinct().ToArray();
        }
    }
}
