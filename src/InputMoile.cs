/*
 * Polls mouse and first-touch input once per frame and exposes the results as one-frame flags for
 * taps, holds and swipes, plus the current swipe delta, through a static Instance. Every flag is
 * cleared at the start of Update, so a reader sees it only in the frame it was raised, and a swipe
 * is recognised once per press before the start point is reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class InputMoile : MonoBehaviour
{
    #region private

    /// <summary>
    /// Minimum swipe length in pixels.
    /// </summary>
    const float DEADZONE = 5f;
    private bool tap, swipeLeft, swipeRight, swipeUp, swipeDown;
    private bool stay, stayup;
    private bool swipeLeftUp, swipeRightUp, swipeUpLeft, swipeUpRight;
    private Vector2 swipeDelta, startTouch;

    #endregion
    #region public
    public static InputMoile Instance
    {
        get; set;
    }
    public Vector2 SwipeDelta
    {
        get
        {
            return swipeDelta;
        }
    }
    public bool Tap
    {
        get
        {
            return tap;
        }
    }
    public bool SwipeLeft
    {
        get
        {
            return swipeLeft;
        }
    }
    public bool SwipeRight
    {
        get
        {
            return swipeRight;
        }
    }
    public bool SwipeUp
    {
        get
        {
            return swipeUp;
        }
    }
    public bool SwipeDown
    {
        get
        {
            return swipeDown;
        }
    }
    public bool Stay
    {
        get
        {
            return stay;
        }
    }
    public bool StayUp
    {
        get
        {
            return stayup;
        }
    }
    public bool SwipeLeftUp
    {
        get
        {
            return swipeLeftUp;
        }
    }
    public bool SwipeRightUp
    {
        get
        {
            return swipeRightUp;
        }
    }
    public bool SwipeUpLeft
    {
        get
        {
            return swipeUpLeft;
        }
    }
    public bool SwipeUpRight
    {
        get
        {
            return swipeUpRight;
        }
    }
    #endregion

    /// <summary>
    /// Instance holds the last InputMoile to run Awake.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
    private void Update()
    {
        tap = swipeLeft = swipeRight = swipeUp = swipeDown = stay = stayup = swipeLeftUp = swipeRightUp = swipeUpLeft = swipeUpRight = false;
        #region Standalone Inputs
        //Tap
        if (Input.GetMouseButtonDown(0))
        {
            tap = true;
            startTouch = Input.mousePosition;
        }
        // Stay
        if (Input.GetMouseButton(0))
        {
            stay = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            stayup = true;
        }
        #endregion

        #region Mobile Input
        if (Input.touches.Length != 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                tap = true;
                startTouch = Input.mousePosition;
            }
            else if (Input.touches[0].phase == TouchPhase.Ended ||
            Input.touches[0].phase == TouchPhase.Canceled)
            {
                startTouch = swipeDelta = Vector2.zero;
            }
        }
        #endregion
        // Calculate the distance
        swipeDelta = Vector2.zero;
        // A startTouch of zero means no gesture in progress; it is cleared on touch end and after
        // each recognised swipe, so one press yields at most one swipe.
        if (startTouch != Vector2.zero)
        {
            if (Input.touches.Length != 0)
            {
                swipeDelta = Input.touches[0].position - startTouch;
            }
            else if (Input.GetMouseButton(0))
            {
                swipeDelta = (Vector2)Input.mousePosition - startTouch;
            }
        }
        // Example: a delta of (-20, 8) is longer than 5 and mostly horizontal, so it sets
        // swipeLeft and, as y is positive, swipeLeftUp; (3, -10) is mostly vertical and sets
        // swipeDown; (4, 2) is about 4.47 long and sets nothing.
        if (swipeDelta.magnitude > DEADZONE)
        {
            float x = swipeDelta.x;
            float y = swipeDelta.y;
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                // LEFT RIGHT
                if (x < 0)
                {
                    swipeLeft = true;
                    if (y > 0 && swipeLeft)
                    {
                        swipeLeftUp = true;
                    }
                }
                else
                {
                    swipeRight = true;
                }
                // Check LEFT RIGHT UP
                if (y > 0 && !swipeLeft)
                {
                    // A rightward swipe that also rises sets swipeRightUp.
                    swipeRightUp = true;
                }
            }

            if (!(Mathf.Abs(x) > Mathf.Abs(y)))
            {
                if (y < 0)
                {
                    swipeDown = true;
                }
            }
            startTouch = swipeDelta = Vector2.zero;
        }
    }
}
