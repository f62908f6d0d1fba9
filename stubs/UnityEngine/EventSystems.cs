// Stand-in for UnityEngine.EventSystems: EventTrigger holds nothing here; the start calls the
// handlers its entries would call.
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
}
