/*
 * Moves one note from a start point toward an end point and reports when its travel time is over.
 * Init stores the note's data, places it at posStart, resets its timer, picks sprite, color and
 * tilt from the note type, and computes a unit direction toward posEnd. While isActive, Update
 * moves the note along that direction at speed per second and adds up timeNote; when an armed hold
 * time is reached it calls the hold callback each frame instead, and otherwise once timeNote
 * reaches timeNoteEnd it passes lane, data and index to actionDestroyNote. The note never
 * deactivates itself, so the owner has to call SetActiveNote(false) or the callback fires every
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovetoPointA : MonoBehaviour
{
    private Vector3 posStart;
    private Vector3 posEnd;
    private Vector3 directionMove;
    public SpriteRenderer spColor;
    public List<Sprite> listSpritImage;
    private float speed;
    public float timeNote;
    public bool isActive;
    private float timeNoteEnd;
    private float timeActive;
    public bool isFestival;
    public int laneNote;
    public int indexNote;
    /// <summary>
    /// Receives lane, data and index when the travel time runs out; while null, an expired note
    /// keeps moving.
    /// </summary>
    public System.Action<int, PatternNote.DataNote, int> actionDestroyNote;
    /// <summary>
    /// Called with the lane and a hold input once the armed hold time is reached.
    /// </summary>
    private System.Action<int, ControllerbtnCanvas.eTypeInput> callBackTimeActiveInput;

    public PatternNote.DataNote dataNote;
    public void Init(PatternNote.DataNote _Data, Vector3 _posStart, Vector3 _posEnd, int _laneNote, float _speed, float _timeNoteEnd, int _indexNote, bool _isFestival)
    {
        indexNote = _indexNote;
        dataNote = _Data;
        timeNoteEnd = _timeNoteEnd;
        speed = _speed;
        posStart = _posStart;
        posEnd = _posEnd;
        laneNote = _laneNote;
        isFestival = _isFestival;
        // Timing restarts at zero on every Init, measured from this call.
        timeNote = 0;
        transform.position = posStart;
        // Clears any Z tilt left from earlier setup, keeping only X; SetTypeNote then re-applies
        // the tilt for flicks.
        spColor.transform.localEulerAngles = new Vector3(spColor.transform.localEulerAngles.x, 0, 0);
        SetTypeNote();
        // Normalized so speed alone sets distance per second, e.g. speed 30 moves 30 units a
        // second; equal start and end points give a zero vector and the note does not move.
        directionMove = (posEnd - posStart).normalized;
    }
    private void Update()
    {
        if (!isActive)
            return;
        // Translate uses the note's own axes by default, so this follows the world path only while
        // the note's transform is unrotated.
        transform.Translate(directionMove * speed * Time.deltaTime);
        timeNote += Time.deltaTime;
        // A timeActive of 0 means not armed. Once armed and reached, the callback runs every frame
        // and the end check below is skipped until ClearTimeActiveInput sets timeActive back to 0.
        if (timeActive != 0 && timeNote >= timeActive)
        {
            callBackTimeActiveInput(laneNote, ControllerbtnCanvas.eTypeInput.hold);
            return;
        }
        if (timeNote >= timeNoteEnd)
        {
            DestoryNote();
        }
    }

    void DestoryNote()
    {
        if (actionDestroyNote != null)
        {
            actionDestroyNote(laneNote, dataNote, indexNote);
        }
    }

    /// <summary>
    /// Arms the hold trigger; _timeActive is compared with timeNote, the seconds since Init.
    /// </summary>
    public void SetTimeActiveInput(float _timeActive, System.Action<int, ControllerbtnCanvas.eTypeInput> _callback)
    {
        timeActive = _timeActive;
        callBackTimeActiveInput = _callback;
    }
    /// <summary>
    /// Disarms the trigger and greys the sprite, after which Update's end check applies again.
    /// </summary>
    public void ClearTimeActiveInput()
    {
        timeActive = 0f;
        SetLostNote();
        callBackTimeActiveInput = null;
    }
    public void SetActiveNote(bool _isActive)
    {
        // The flag and the GameObject's active state are always set together.
        isActive = _isActive;
        gameObject.SetActive(_isActive);
    }
    public void SetLostNote()
    {
        spColor.color = Color.gray;
    }

    /// <summary>
    /// Single notes take the even sprite of each pair and dual notes the odd one: tap 0/1, flick
    /// left 2/3, flick right 4/5, hold start 6/7, hold body 8/9, hold end 10/11. Festival overrides
    /// tap and hold start with 12 and flicks with 13 and 14, but not hold end or hold body, so
    /// listSpritImage needs at least 15 sprites. A type matching no branch keeps the previous
    /// sprite and color.
    /// </summary>
    void SetTypeNote()
    {
        if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.tap)
        {
            if (dataNote.isDual)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[1];
            }
            else
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[0];
            }
            if (isFestival)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[12];
            }

        }
        if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.flickLeft)
        {
            if (dataNote.isDual)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[3];
            }
            else
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[2];
            }
            if (isFestival)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[13];
            }
            // Flicks tilt the sprite 25 degrees about Z: left -25, right +25.
            spColor.transform.localEulerAngles = new Vector3(spColor.transform.localEulerAngles.x, 0, -25);
        }
        if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.flickRight)
        {
            if (dataNote.isDual)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[5];
            }
            else
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[4];
            }
            if (isFestival)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[14];
            }
            spColor.transform.localEulerAngles = new Vector3(spColor.transform.localEulerAngles.x, 0, 25);
        }
        if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.holdFirst)
        {
            if (dataNote.isDual)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[7];
            }
            else
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[6];
            }
            if (isFestival)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[12];
            }
        }
        if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.holdLast)
        {
            if (dataNote.isDual)
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[11];
            }
            else
            {
                spColor.color = Color.white;
                spColor.sprite = listSpritImage[10];
            }

        }
        if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.hold)
        {
            if (dataNote.isDual)
            {
                // The hold body is white at half opacity.
                spColor.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
                spColor.sprite = listSpritImage[9];
            }
            else
            {
                spColor.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
                spColor.sprite = listSpritImage[8];

            }

        }
    }

}
