/*
 * Turns single-touch input into lane and type signals. A press picks the nearest lane and raises
 * OnControlType with type 1. Sliding past the lane's edges releases that lane and presses the new
 * nearest one. Lifting the finger raises the current release type, 0 or 2, which a fast horizontal
 * swipe at release can flip through SwitchTap. Init must run first, because it sets the swipe
 * scale and the starting release type.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class TapController : MonoBehaviour
{
    [Serializable]
    public class ActionOnControlType : UnityEvent<int, int> { }
    /// <summary>
    /// Arguments are (type, lane): type 1 on press, or the release type on lift or lane change.
    /// </summary>
    public ActionOnControlType OnControlType;
    public UnityEvent OnSwitchTap;
    public Canvas canvas;
    public Vector3 delta = Vector3.zero;
    public List<RectTransform> list_rectTap;
    public List<Color> listColorType;
    public Image areaTouch;
    public List<GameObject> listBarRelease;
    public GameObject arrowRed;
    public GameObject arrowBlue;

    private int indexType;
    private int indexLane;
    private float disLane;
    private int typeUp;

    private Vector3 lastPos = Vector3.zero;
    private bool _isControl;
    private bool isTouchMoveLane;
    private float disMinSlice;

    public bool IsControl
    {
        set
        {
            _isControl = value;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!_isControl) return;

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                disLane = -1;
                CheckLaneControl(Input.GetTouch(0).position);
                isTouchMoveLane = true;
            }
            else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                isTouchMoveLane = false;
                // The velocity comes from the last Moved delta. A final movement of at least 1% of
                // screen width heading left flips release type 2 to 0, and one heading right flips
                // 0 to 2.
                float vel = CheckVelocity();
                if(typeUp == 2 && vel <= -1f)
                {                  
                    SwitchTap(0);
                }
                else if (typeUp == 0 && vel >= 1f)
                {                    
                    SwitchTap(2);
                }
                SetTapControl(typeUp, indexLane);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                CheckMoveLane(Input.GetTouch(0).position);
            }
        }
        if(isTouchMoveLane)
        {
            CheckVelocity();
        }
    }

    /// <summary>
    /// Returns the last touch movement measured in units of disMinSlice, signed by horizontal
    /// direction. For example, on a 1080 px screen a delta of (-15, 4) gives about -15.5 / 10.8 =
    /// -1.44. A Began phase only records the start point.
    /// </summary>
    private float CheckVelocity()
    {
        float vel = 0;
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            lastPos = Input.GetTouch(0).position;
        }
        else if(Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            delta = Input.GetTouch(0).position - new Vector2(lastPos.x, lastPos.y);
            lastPos = Input.GetTouch(0).position;
        }

        vel = delta.magnitude / disMinSlice;
        if(delta.x < 0)
        {
            vel *= -1;
        }
        return vel;
    }

    bool CheckDirectionTouch(Vector3 _vectorDirection, Vector3 _posStart, Vector3 _posEnd, float _time = 0f)
    {
        bool isCheck = false;

        // Compares each component of the normalized stroke with 0.4 times the reference direction.
        // It returns true when either axis passes and _time is at most 0.2.
        Vector3 vectorDirection = Vector3.Normalize(_posEnd - _posStart);

        float dotX = vectorDirection.x * _vectorDirection.x;
        float dotY = vectorDirection.y * _vectorDirection.y;
        var disDirectX = (_vectorDirection * 0.4f);

        if (dotX > disDirectX.x || dotY > disDirectX.y)
        {
            if (_time <= 0.2f)
            {
                isCheck = true;
            }
        }

        return isCheck;
    }

    void CheckLaneControl(Vector2 _posTouch)
    {
        for (int i = 0; i < list_rectTap.Count; i++)
        {
            var disLaneTemp = Vector2.Distance(new Vector2(list_rectTap[i].position.x, list_rectTap[i].position.y), _posTouch);
            // disLane -1 is a sentinel the callers set so the first lane seeds the search. Ties
            // keep the earlier lane because the comparison is strict.
            if (disLane == -1)
            {
                indexLane = i;
                disLane = disLaneTemp;
            }
            else if (disLaneTemp < disLane)
            {
                indexLane = i;
                disLane = disLaneTemp;
            }
        }
        SetTapControl(1, indexLane);
    }

    void CheckMoveLane(Vector2 _posTouch)
    {
        // Half the lane width in screen pixels, since rect sizes are in canvas units scaled by
        // scaleFactor.
        float disLeftRight = list_rectTap[indexLane].rect.width / 2f * canvas.scaleFactor;
        if (_posTouch.x > list_rectTap[indexLane].position.x + disLeftRight || _posTouch.x < list_rectTap[indexLane].position.x - disLeftRight)
        {
            // Leaving the lane horizontally first releases it with the current type, then presses
            // the nearest lane anew.
            SetTapControl(typeUp, indexLane);
            disLane = -1;
            CheckLaneControl(_posTouch);
        }
    }

    private void SwitchTap(int _type)
    {
        // Repeat calls are ignored, so OnSwitchTap fires only when the type actually changes.
        if(typeUp == _type) return;
        
        typeUp = _type;        
        listBarRelease[0].SetActive(false);
        listBarRelease[1].SetActive(false);
        if (_type == 0)
        {
            listBarRelease[0].SetActive(true);
        }
        else if (_type == 2)
        {
            listBarRelease[1].SetActive(true);
        }

        OnSwitchTap.Invoke();
    }

    private void SetTapControl(int _type, int _lane)
    {
        indexType = _type;
        indexLane = _lane;
        OnControlType.Invoke(indexType, indexLane);
    }

    public void HandleScore(int _type, int _lane, int _correct)
    {
        if (_correct != 0 && _type == 1)
        {
            WarpTap(_lane);
        }
    }

    public void WarpTap(int _lane)
    {
    }    

    public void SetAlertArrow(int _type)
    {
        arrowRed.SetActive(false);
        arrowBlue.SetActive(false);
        
        // An arrow shows only when the requested type differs from the current release type;
        // otherwise both stay hidden.
        if(_type == 0 && typeUp != _type)
        {
            arrowRed.SetActive(true);
        }
        else if(_type == 2 && typeUp != _type)
        {
            arrowBlue.SetActive(true);
        }      
    }

    public void Init()
    {
        disMinSlice = Screen.width * 0.01f;
        indexType = 0;
        indexLane = -1;
        arrowRed.SetActive(false);
        arrowBlue.SetActive(false);
        // Setting typeUp to -1 keeps SwitchTap(0) from being skipped, so bar 0 is shown and
        // OnSwitchTap fires.
        typeUp = -1;
        SwitchTap(0);
    }
}
