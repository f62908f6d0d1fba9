/*
 * Serializable note chart: the song's bpm, beat rate and default speed, and a list of beats, each
 * holding notes with a lane, type and dual flag. GetAmountNote computes note statistics through
 * ReadAmountNote on first access and caches them. After listBeatNotes changes, ReadAmountNote has
 * to be called again, because the cache is not refreshed on its own.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PatternNote
{
    public float bpmSong;
    public int rateBeat;
    public int speedDefault;
    public List<BeatNotes> listBeatNotes;

    /// <summary>
    /// Null until first read; then it is reused by GetAmountNote.
    /// </summary>
    private AmountNote amountNote;
    public AmountNote GetAmountNote
    {
        get
        {
            if (amountNote == null)
            {
                ReadAmountNote();
            }
            return amountNote;
        }
    }

    public PatternNote()
    {
        this.bpmSong = 0;
        this.rateBeat = 0;
        this.listBeatNotes = new List<BeatNotes>();
    }

    public void ReadAmountNote()
    {
        // A fresh AmountNote resets every count and the six lane slots before tallying.
        amountNote = new AmountNote();
        // Per-beat dual counts use only the first note of each beat; an empty beat counts nothing.
        for (int iBeat = 0; iBeat < listBeatNotes.Count; iBeat++)
        {
            if (listBeatNotes[iBeat].listDataNote.Count > 0 && listBeatNotes[iBeat].listDataNote[0].isDual)
            {
                amountNote.dual++;
                // A dual beat whose first note is none counts toward dual but toward no dual
                // subtype.
                switch (listBeatNotes[iBeat].listDataNote[0].typeNote)
                {
                    case DataNote.ETypeNote.tap:
                        amountNote.dualTap++;
                        break;
                    case DataNote.ETypeNote.flickLeft:
                    case DataNote.ETypeNote.flickRight:
                        amountNote.dualSwift++;
                        break;
                    case DataNote.ETypeNote.holdFirst:
                    case DataNote.ETypeNote.hold:
                    case DataNote.ETypeNote.holdLast:
                        amountNote.dualHold++;
                        break;
                }
            }
            for (int iNote = 0; iNote < listBeatNotes[iBeat].listDataNote.Count; iNote++)
            {
                // Lane indexes the six-slot list, so lanes 0 to 5 are valid. The default lane of
                // -1 or a lane of 6 or more throws ArgumentOutOfRangeException.
                amountNote.listNoteLine[listBeatNotes[iBeat].listDataNote[iNote].laneNote]++;
                // Total includes none notes, so it can exceed tap + swift + hold.
                amountNote.total++;
                if (listBeatNotes[iBeat].listDataNote[iNote].typeNote == DataNote.ETypeNote.tap)
                {
                    amountNote.tap++; 
                }
                else if (listBeatNotes[iBeat].listDataNote[iNote].typeNote == DataNote.ETypeNote.flickLeft)
                {
                    // Each flick counts once in swift and once in its direction, so swift equals
                    // swiftLeft plus swiftRight.
                    amountNote.swift++;
                    amountNote.swiftLeft++;
                }
                else if (listBeatNotes[iBeat].listDataNote[iNote].typeNote == DataNote.ETypeNote.flickRight)
                {
                    amountNote.swift++;
                    amountNote.swiftRight++;
                }
                else if (listBeatNotes[iBeat].listDataNote[iNote].typeNote == DataNote.ETypeNote.none)
                {
                    UnityEngine.Debug.Log($"LIST NOTE   beat:{iBeat}   note:{iNote}   IS NONE");
                }
                else
                {
                    // Only hold types reach this branch, so hold always equals holdFirst + holdMid
                    // + holdLast.
                    amountNote.hold++;
                    if (listBeatNotes[iBeat].listDataNote[iNote].typeNote == DataNote.ETypeNote.holdFirst)
                    {
                        amountNote.holdFirst++;
                    }
                    else if (listBeatNotes[iBeat].listDataNote[iNote].typeNote == DataNote.ETypeNote.hold)
                    {
                        amountNote.holdMid++;
                    }
                    else if (listBeatNotes[iBeat].listDataNote[iNote].typeNote == DataNote.ETypeNote.holdLast)
                    {
                        amountNote.holdLast++;
                    }
                }
            }
        }
    }

    [Serializable]
    public class AmountNote
    {
        public int total;
        public int tap;
        public int hold;
        public int swift;
        public int dual;
        public int swiftLeft;
        public int swiftRight;
        public int dualTap;
        public int dualHold;
        public int dualSwift;
        public int holdFirst;
        public int holdMid;
        public int holdLast;
        public List<int> listNoteLine;

        public AmountNote()
        {
            this.listNoteLine = new List<int>();
            // One counter per lane, six lanes, matching the lanes ReadAmountNote can index.
            for (int i = 0; i < 6; i++)
            {
                listNoteLine.Add(0);
            }
        }
    }

    [Serializable]
    public class BeatNotes
    {
        public int indexBeat;
        public List<DataNote> listDataNote;

        public BeatNotes()
        {
            this.indexBeat = 0;
            this.listDataNote = new List<DataNote>();
        }
    }

    [Serializable]
    public class DataNote
    {
        public enum ETypeNote
        {
            none,
            tap,
            flickLeft,
            flickRight,
            holdFirst,
            hold,
            holdLast,
        }

        public int laneNote;
        public ETypeNote typeNote;
        public bool isDual;

        public DataNote()
        {
            // Defaults of lane -1 and type none mark an unset note; such a note makes
            // ReadAmountNote throw on the lane lookup.
            this.laneNote = -1;
            this.typeNote = ETypeNote.none;
            this.isDual = false;
        }
    }
}
