/*
 * Public handlers re-raise pointer down and up as UnityEvents carrying indexLane, so listeners
 * learn which lane was pressed or released; an EventTrigger is always required beside it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
public class AreaBtnCheck : MonoBehaviour
{
    public int indexLane;
    public EventBtnDown OnEventTriggerDown;
    public EventBtnUp OnEventTriggerUp;

    [System.Serializable]
    public class EventBtnDown : UnityEvent<int> { }

    [System.Serializable]
    public class EventBtnUp : UnityEvent<int> { }

    public void HandlePointerDown()
    {
        OnEventTriggerDown.Invoke(indexLane);
    }
    public void HandlePointerUp()
    {
        OnEventTriggerUp.Invoke(indexLane);
    }
}
