/*
 * Receives original and shared material arrays and rewrites each target renderer's materials,
 * using the shared material wherever an original appears. Materials not found among the originals
 * are kept as they are. In the editor, Reset or the context menu fills the targets from the child
 * mesh renderers.
 */
using Optimaize.ShareMat;
using UnityEngine;


namespace Optimaize.ShareMat
{
    public class ShareMaterialToRenderers : MonoBehaviour, IMaterialSetupListener
    {
        [SerializeField]
        MeshRenderer[] targetRenderers;

        public void SetupByMaterial(Material[] originals, Material[] shareMaterials)
        {
            int index = -1;
            for (int i = 0; i < targetRenderers.Length; i++)
            {
                MeshRenderer r = targetRenderers[i];
                var mats = r.sharedMaterials;
                Material[] result = new Material[mats.Length];
                for (int j = 0; j < mats.Length; j++)
                {
                    var mat = mats[j];
                    // Matches by Unity object equality. Example: originals {A,B}, shared {A',B'}
                    // and a renderer with {B,C} end up with {B',C}.
                    index = System.Array.FindIndex(originals, m => m == mat);
                    result[j] = (index == -1) ? mat : shareMaterials[index];
                }
                r.materials = result;
            }

        }

        void Reset()
        {
            GetRedererers();
        }

        [ContextMenu("Get Renderers")]
        public void GetRedererers()
        {
            targetRenderers = GetComponentsInChildren<MeshRenderer>();
        }
    }
}
