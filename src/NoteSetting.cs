/*
 * A grid point that stores its lane, beat row and marker objects and hands itself to the action
 * callback on click; the -1 defaults mean no lane or row assigned yet.
 */
using UnityEngine;
using System;

public class NoteSetting : MonoBehaviour
{
    public int lane;
    public int index;
    public bool isdual;
    public string lOrR;
    public PatternNote.DataNote.ETypeNote setTypeNote;

    public Action<NoteSetting> action;

    public GameObject image;
    public GameObject doubleImage;

    public NoteSetting()
    {
        lane = -1;
        index = -1;
        isdual = false;
        lOrR = "";
        setTypeNote = PatternNote.DataNote.ETypeNote.none;
    }

    public void OnClickThis()
    {
        action(this);
    }
}
