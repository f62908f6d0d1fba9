/*
 * On Awake, replaces the materials of its listed mesh renderers with globally shared materials
 * through MaterialShareMono.ReplaceMaterials. When the component is reset in the editor, the list
 * is filled from the child renderers.
 */
using Optimaize.ShareMat;
using UnityEngine;



namespace Optimaize.ShareMat
{
    public class MaterialShareBoardcaster : MaterialShareMono
    {
        public MeshRenderer[] meshRenderers;
        public bool boardcastOnAwake = true;

        void Awake()
        {
            if (boardcastOnAwake)
                ReplaceMaterials(meshRenderers, MaterialShareMode.Global);
        }

        void Reset()
        {
            GetChildRenderers();
        }

        [ContextMenu("Get Child renderers")]
        public void GetChildRenderers()
        {
            meshRenderers = GetComponentsInChildren<MeshRenderer>();
        }
    }
}
