/*
 * Exposes a GPU, a normal and a selected component of type T.
 */
namespace Optimaize.GPU
{
    public interface IGPUInstanceSelect<T>
    {
        T GPUComponent { get; }
        T NormalComponent { get; }
        T SelectComponent { get; }
    }
}
