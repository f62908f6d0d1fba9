// Stand-in for UnityEngine.EventSystems: EventTrigger and the event data it passes.
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
}
