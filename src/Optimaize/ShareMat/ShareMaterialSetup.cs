/*
 * On Awake, builds shared versions of the listed materials: global ones in Global mode, local
 * copies in Local mode. It then raises onMaterialAccquire with the original and the shared arrays.
 * In the editor, Reset or the context menu collects the unique materials found under this
 * transform.
 */
using UnityEngine;
using UnityEngine.Events;
using Optimaize.ShareMat;

namespace Optimaize.ShareMat
{
    public class ShareMaterialSetup : MonoBehaviour
    {
        [SerializeField]
        MaterialShareMode shareMode;
        [SerializeField]
        Material[] materials;
        [SerializeField]
        MaterialAccquireEvent onMaterialAccquire;

        public Material[] ShareMaterisl { get; set; }

        void Awake()
        {
            // Any other mode leaves ShareMaterisl unset, so the event receives null as its second
            // array.
            switch (shareMode)
            {
                case MaterialShareMode.Global:
                    ShareMaterisl = MaterialInstanceSharer.GetMaterials(materials);
                    break;
                case MaterialShareMode.Local:
                    ShareMaterisl = MaterialInstanceSharer.MakeCopyOf(shareMode, materials);
                    break;
            }
            // ShareMaterialToRenderers.SetupByMaterial matches the two arrays by position, so each
            // shared material has to sit at the same index as its original.
            onMaterialAccquire.Invoke(materials, ShareMaterisl);
        }

        void Reset()
        {
            CollectUniqueMaterials();
        }

        [ContextMenu("Collect Unique Materials")]
        public void CollectUniqueMaterials()
        {
            materials = MaterialInstanceSharer.CollectUniqueMaterials(transform);
        }

        [System.Serializable]
        public class MaterialAccquireEvent : UnityEvent<Material[], Material[]> { }
    }
}
