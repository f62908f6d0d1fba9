// Stand-in for UnityEngine.EventSystems: EventTrigger holds nothing here; the start calls the
// handlers its entries would call (or a Button's OnPointerClick).
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
    public class PointerEventData { }
}
