/*
 * Two hooks: one when the control is ready, one before destruction.
 */
namespace PubObject.Events
{
    public interface IControlLifecycle
    {
        void OnReady();
        void BeforeDestroy();
    }
}
