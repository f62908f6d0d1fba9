/*
 * Base for components that swap renderer materials for shared ones. Global mode takes materials
 * from MaterialInstanceSharer.GetMaterials, and Local mode takes copies from MakeCopyOf.
 * ReplaceMaterials assigns the result to each renderer and returns every distinct material it
 * assigned.
 */
using Optimaize.ShareMat;
using System.Collections.Generic;
using UnityEngine;

namespace Optimaize.ShareMat
{


    public abstract class MaterialShareMono : MonoBehaviour
    {
        public static Material[] GetShareMaterials(Material[] materials)
        {
            return MaterialInstanceSharer.GetMaterials(materials);
        }
        public static Material[] ReplaceMaterials<T>(T[] renderers, MaterialShareMode mode = MaterialShareMode.Global) where T : Renderer
        {
            HashSet<Material> hash = new HashSet<Material>();

            for (int i = 0; i < renderers.Length; i++)
            {
                // Null entries in the renderer array are skipped.
                if (renderers[i] == null) continue;

                Material[] temp;
                switch (mode) {
                    case MaterialShareMode.Global:
                        temp = MaterialInstanceSharer.GetMaterials(renderers[i].sharedMaterials);
                        break;
                    case MaterialShareMode.Local:
                        temp = MaterialInstanceSharer.MakeCopyOf(mode, renderers[i].sharedMaterials);
                        break;
                    default:
                        // Any other mode assigns an empty array, which leaves the renderer with no
                        // materials.
                        temp = new Material[0];
                        break;
                }
                    renderers[i].materials = temp;
                for (int j = 0; j < temp.Length; j++)
                {
                    hash.Add(temp[j]);
                }
            }
            // The returned array holds each material once, in HashSet order rather than renderer
            // order.
            Material[] output = new Material[hash.Count];
            hash.CopyTo(output);
            return output;
        }
    }
}
