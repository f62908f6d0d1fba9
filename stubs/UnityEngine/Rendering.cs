// Stand-in for Unity's renderers, colliders and cameras: they hold what is set and draw nothing.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled = true;
        /// <summary>
        /// Reading material gives the shared instance here, unlike Unity, which first copies the
        /// material for this renderer.
        /// </summary>
        public Material material { get { return mats[0]; } set { mats[0] = value; } }
        public Material sharedMaterial { get { return mats[0]; } set { mats[0] = value; } }
        public Material[] materials { get { return mats; } set { mats = value; } }
        public Material[] sharedMaterials { get { return mats; } set { mats = value; } }
        public Bounds bounds;
        public int sortingOrder;
    }
    public sealed class MeshRenderer : Renderer { }
    public sealed class MeshFilter : Component { public Mesh mesh = new Mesh(); }
    public class Collider : Component { public bool enabled = true; }
    public sealed class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
}
