/*
 * Turns mouse gestures and touches into SendMessage events on whatever object a raycast on
 * touchInputMask hits. When InputMoile reports a gesture, one ray from the mouse position sends
 * the matching events to the hit object. When touches exist, each touch casts its own ray, its
 * phase chooses tap, hold or exit, and swipe flags come from InputMoile. The touch path then
 * compares with the previous snapshot and sends ExitEvent to objects no touch hits any more.
 * touchList holds the current pass's hits and touchesObj the snapshot taken before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchPointNote : MonoBehaviour
{
    public LayerMask touchInputMask;
    /// <summary>
    /// Cleared at the start of each pass after being copied into touchesObj.
    /// </summary>
    public List<GameObject> touchList = new List<GameObject>();
    public GameObject[] touchesObj;
    private RaycastHit hit;

    private void Update()
    {
        // Several gesture flags in one frame send several events to the same object from the one
        // raycast.
        if (InputMoile.Instance.Tap  || InputMoile.Instance.Stay || InputMoile.Instance.StayUp
        || InputMoile.Instance.SwipeLeft ||  InputMoile.Instance.SwipeRight)
        {
            // This path snapshots and clears but never compares, so objects dropped here get no
            // ExitEvent from it.
            touchesObj = new GameObject[touchList.Count];
            touchList.CopyTo(touchesObj);
            touchList.Clear();

            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, touchInputMask))
            {
                GameObject recipient = hit.transform.gameObject;
                touchList.Add(recipient);
                if (InputMoile.Instance.Tap)
                {
                    // A mouse tap also sends TapScoreCheck, which the touch path does not.
                    recipient.SendMessage("TapEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                    recipient.SendMessage("TapScoreCheck", hit.point, SendMessageOptions.DontRequireReceiver);
                }
                if (InputMoile.Instance.Stay)
                {
                    recipient.SendMessage("HoldEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                }
                if (InputMoile.Instance.StayUp)
                {
                    recipient.SendMessage("ExitEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                }
                if (InputMoile.Instance.SwipeLeft)
                {
                    recipient.SendMessage("SwipeLeftEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                }
                if (InputMoile.Instance.SwipeRight)
                {
                    recipient.SendMessage("SwipeRightEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                }
            }

        }

        // When both paths run in one frame, this one snapshots the list the mouse path has just
        // filled.
        if (Input.touchCount > 0)
        {
            touchesObj = new GameObject[touchList.Count];
            touchList.CopyTo(touchesObj);
            touchList.Clear();
            foreach (Touch touch in Input.touches)
            {

                var ray = Camera.main.ScreenPointToRay(touch.position);

                Debug.DrawRay(ray.origin, ray.direction * 30, Color.red);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, touchInputMask))
                {
                    GameObject recipient = hit.transform.gameObject;
                    // Two touches on one object add it twice; the exit check only needs it present
                    // once.
                    touchList.Add(recipient);
                    if (touch.phase == TouchPhase.Began)
                    {
                        recipient.SendMessage("TapEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                    // Ended and Canceled both send ExitEvent; Began sends a tap, Moved and
                    // Stationary a hold.
                    if (touch.phase == TouchPhase.Ended)
                    {
                        recipient.SendMessage("ExitEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                    if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                    {
                        recipient.SendMessage("HoldEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                    // Swipe flags are global, so every touch that hits something sends the swipe
                    // to its own object.
                    if (InputMoile.Instance.SwipeLeft)
                    {
                        Debug.Log("SwipeL");
                        recipient.SendMessage("SwipeLeftEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                    if (InputMoile.Instance.SwipeRight)
                    {
                        Debug.Log("SwipeR");
                        recipient.SendMessage("SwipeRightEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                    }

                    if (touch.phase == TouchPhase.Canceled)
                    {
                        Debug.Log("touch Exit");
                        recipient.SendMessage("ExitEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            // Runs once every touch has cast, so only objects no touch hits this frame get
            // ExitEvent. hit.point is the last raycast's.
            foreach (GameObject recipient in touchesObj)
            {
                if (!touchList.Contains(recipient))
                {
                    recipient.SendMessage("ExitEvent", hit.point, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
