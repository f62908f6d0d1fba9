// Stand-in for Unity's cameras, lights, particles and special renderers: they hold what is set.
namespace UnityEngine
{
    public sealed class Camera : Behaviour { }
    public sealed class Light : Behaviour { }
    public sealed class ParticleSystem : Component { }
    public sealed class LineRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer { }
    public sealed class SkinnedMeshRenderer : Renderer { }
    public sealed class Projector : Behaviour { }
    public sealed class MaterialPropertyBlock { }
}
