/*
 * Spawns the notes of a beat chart from pooled objects and registers each with CheckScore.
 * SetStartNote must run first: it stores the pattern, speed and end time and pre-creates 81 each
 * of notes, hold lines and dual lines. CheckSpawn is called with the current beat; when that beat
 * matches the next chart entry it spawns up to two notes, rolls festival status, and after the
 * last entry tells testScript that the notes have ended. Spawn adds hold lines and dual connector
 * lines where needed, and notes destroyed as misses report back through HandleActionDestoryNote,
 * which clears their score tracking.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomNotes : MonoBehaviour
{
    public List<Transform> listPointLanes; // List Transform Lane A-E
    public MovetoPointA notes; // Note Prefap
    public HoldNoteLine noteHold; // Line Note Hold Prefap
    public LineDualNote lineDualNote; // Line Note Dual(ติดกัน2note) Prefap
    private Transform noteDual1;
    private int CheckGetTransform;
    public bool isFestivalNote; // Info Check Festival Note True = Spawn Note Festival False 
    public bool isCheckFesDual;
    public Transform pointCheckMove; // Point Check move
    public List<PointNoteA> listpointNote; // A-E
    public List<MovetoPointA> listMovetoPointA; // Data Note Prefap
    public List<HoldNoteLine> listHoldNoteLine; // Data Line Note Hold Prefap
    public List<LineDualNote> listLineDualNote; // Data Line Note Dual Prefap

    public CheckScore checkScoreNote;
    public TestScript testScript;

    private bool isSpawn = true;
    /// <summary>
    /// A roll succeeds when Random.Range(0, rate) returns 0, so the chance is 1 in
    /// rateFestivalNote.
    /// </summary>
    private int rateFestivalNote = 12; // Rate to generate FestivalNote h true = rateFestivalNote
    /// <summary>
    /// Beat index of a dual note still waiting for its partner, or -1 when none is waiting.
    /// </summary>
    private int indexLineDual = -1;

    private PatternNote patternNote;
    /// <summary>
    /// Index into patternNote.listBeatNotes of the next entry to spawn.
    /// </summary>
    public int countBeat;
    private float speed;
    private float timeNoteEnd;
    private int countLine;

    private int countNoteSpawn;
    /// <summary>
    /// Counts festival dual notes; the festival flag is cleared after two.
    /// </summary>
    private int countDualNote;

    /// <summary>
    /// Only the entry at countBeat is compared, and only by equality, so entries are consumed one
    /// per call in list order.
    /// </summary>
    public void CheckSpawn(int _countBeast)
    {
        if(countBeat >= patternNote.listBeatNotes.Count) { return; }
        if (_countBeast == patternNote.listBeatNotes[countBeat].indexBeat)   // Check Spawn Note
        {
            // A matching beat with no notes is passed over, so the later entries still spawn and
            // a last empty entry still ends the notes.
            if(patternNote.listBeatNotes[countBeat].listDataNote.Count == 0)
            {
                countBeat++;
                if (countBeat >= patternNote.listBeatNotes.Count) { testScript.SendEndNotetoEndSong(); }
                return;
            }
            // Collects only the notes whose Spawn call did not report them lost, for later
            // scoring.
            PatternNote.BeatNotes _haveNote = new PatternNote.BeatNotes(); // Add Note In List Note For Check Score; 
            _haveNote.indexBeat = patternNote.listBeatNotes[countBeat].indexBeat;
            countNoteSpawn++;
            CheckFestivalNote(patternNote.listBeatNotes[countBeat].indexBeat);
            if (!Spawn(patternNote.listBeatNotes[countBeat].listDataNote[0], _countBeast)) // Spawn Note
            {
                _haveNote.listDataNote.Add(patternNote.listBeatNotes[countBeat].listDataNote[0]);
            }
            // At most the first two notes of an entry are spawned.
            if (patternNote.listBeatNotes[countBeat].listDataNote.Count > 1)
            {
                if (!Spawn(patternNote.listBeatNotes[countBeat].listDataNote[1], _countBeast)) // Spawn Note 
                {
                    _haveNote.listDataNote.Add(patternNote.listBeatNotes[countBeat].listDataNote[1]);
                }
            }
            // The beat is registered for scoring only if at least one of its notes was not lost.
            if (_haveNote.listDataNote.Count > 0)
            {
                checkScoreNote.AddBeatNote(_haveNote);
            }
            countBeat++;
            if (countBeat >= patternNote.listBeatNotes.Count) // Ending Note
            {
                Debug.Log("This End Note!! ");
                testScript.SendEndNotetoEndSong();
            }
        }
    }

    /// <summary>
    /// Returns true only when a hold or holdLast note is judged lost by CheckLostNote; every other
    /// type returns false.
    /// </summary>
    public bool Spawn(PatternNote.DataNote _data,int _indexNote) // Check Type Note
    {
        bool isLost = false;
        MovetoPointA _notes = SpawnNote(_data,_indexNote);
        HoldNoteLine.DataLine _line = new HoldNoteLine.DataLine();
        // Dual notes pair by beat index. For example, on beat 12 the first dual tap stores its
        // transform and sets indexLineDual to 12, and the second finds 12, draws the connector and
        // resets it to -1. Hold and holdLast notes are left out.
        if(_data.isDual && _data.typeNote != PatternNote.DataNote.ETypeNote.hold && _data.typeNote != PatternNote.DataNote.ETypeNote.holdLast)
        {
            if(indexLineDual != _indexNote)
            {
                indexLineDual = _indexNote;
                noteDual1 = _notes.transform;
            }
            else
            {
                SpawnLineDual(noteDual1, _notes.transform, _indexNote);
                indexLineDual = -1;
            }
        }
        // The line runs from the new note to its lane's spawn point until holdLast moves its end
        // through UpdateLineLast.
        if (_data.typeNote == PatternNote.DataNote.ETypeNote.holdFirst) // Spawn HoldNote
        {
            _line.startPos = _notes.transform;
            _line.lastPos = listPointLanes[_notes.laneNote];
            // Resets that lane's input state before a new hold begins.
            checkScoreNote.SetDefaultDataInputLane(_notes.laneNote);
            if (_data.isDual)
            {
                SpawnLine(_line, _data, true);
            }
            else
            {
                SpawnLine(_line, _data, false);
            }
        }
        if(_data.typeNote == PatternNote.DataNote.ETypeNote.holdLast) // Edit Lastpos LineHoldNote && Check Miss
        {
            checkScoreNote.UpdateLineLast(_data.laneNote, _notes.transform);
            isLost = checkScoreNote.CheckLostNote(_notes);
        }
        if(_data.typeNote == PatternNote.DataNote.ETypeNote.hold)  // Check Miss
        {
           isLost = checkScoreNote.CheckLostNote(_notes);
        }
        return isLost;
    }

    /// <summary>
    /// Reuses the first inactive pooled note and instantiates a new one at the lane's spawn point
    /// only when all are active.
    /// </summary>
    public MovetoPointA SpawnNote(PatternNote.DataNote _data, int _indexNote)    // Spawn Note
    {
        MovetoPointA _notes = notes;
        bool isSpawn = true;
        int LaneCorrect = _data.laneNote;

        for (int i = 0; i < listMovetoPointA.Count; i++)
        {
            if (listMovetoPointA[i].isActive == false)
            {
                _notes = listMovetoPointA[i];
                isSpawn = false;
                break;
            }
        }
        if (isSpawn)
        {
            _notes = Instantiate(notes, listPointLanes[LaneCorrect].position, listPointLanes[LaneCorrect].rotation);
        }
        // Hold and holdLast notes never become festival notes. A single note uses up the festival
        // flag, while a dual pair keeps it for both of its notes.
        if(isFestivalNote &&  _data.typeNote != PatternNote.DataNote.ETypeNote.hold && _data.typeNote != PatternNote.DataNote.ETypeNote.holdLast)
        {
            if (_data.isDual)
            {
                // The counter restarts only when a festival pair is not already in progress.
                if(!isCheckFesDual)
                {
                    countDualNote = 0;
                }
                // While set, CheckFestivalNote skips its roll so the second note of the pair stays
                // festival.
                isCheckFesDual = true;
                _notes.Init(_data,listPointLanes[LaneCorrect].position, listpointNote[LaneCorrect].transform.position, LaneCorrect, speed, timeNoteEnd, _indexNote, true);
                countDualNote++;
                if (countDualNote >= 2)
                {
                    countDualNote = 0;
                    isFestivalNote = false;
                    isCheckFesDual = false;
                }
            }
            else
            {
                _notes.Init(_data,listPointLanes[LaneCorrect].position, listpointNote[LaneCorrect].transform.position, LaneCorrect, speed, timeNoteEnd, _indexNote, true);
                isFestivalNote = false;
            }
        }
        else
        {
            _notes.Init(_data,listPointLanes[LaneCorrect].position, listpointNote[LaneCorrect].transform.position, LaneCorrect, speed, timeNoteEnd, _indexNote, false);
        }
        // A note destroyed as a miss calls HandleActionDestoryNote with its lane, data and beat
        // index.
        _notes.actionDestroyNote = HandleActionDestoryNote;
        _notes.SetActiveNote(true);
        listMovetoPointA.Add(_notes);
        checkScoreNote.AddNoteCheck(LaneCorrect, _notes);
        return _notes;
    }

    private void CheckFestivalNote(int _indexNote) // for Spawn Festival
    {
        // No new roll happens while a festival dual pair is half spawned.
        if(isCheckFesDual) { return; }
        // Each miss lowers rate, so the chance grows: after 11 misses from 12 the rate is 1,
        // Range(0, 1) always returns 0, and the next roll is certain. A hit below 12 resets the
        // rate to 12, and a hit at 12 or above raises it by one.
        if (Random.Range(0,rateFestivalNote) == 0)
        {
            isFestivalNote = true;
            if (rateFestivalNote < 12)
            {
                rateFestivalNote = 12;
            }
            else
            {
                rateFestivalNote++;
            }
        }
        else
        {
            isFestivalNote = false;
            rateFestivalNote--;
        }
        countNoteSpawn = 0;
    }

    /// <summary>
    /// Reuses the first idle pooled hold line or instantiates one, then registers it with
    /// CheckScore under the note's lane.
    /// </summary>
    public void SpawnLine(HoldNoteLine.DataLine _line,PatternNote.DataNote _data, bool _isDual) // Spawn Note Hold
    {
        HoldNoteLine line = noteHold;
        bool isSpawn = true;
        for (int i = 0; i < listHoldNoteLine.Count; i++)
        {
            if (listHoldNoteLine[i].isUpdate == false)
            {
                line = listHoldNoteLine[i];
                isSpawn = false;
                break;
            }
        }
        if (isSpawn)
        {
            line = Instantiate(noteHold);
        }

        if(!_isDual)
        { 
            line.Init(_line,false);
        }
        else
        {
            line.Init(_line ,true);
        }
        checkScoreNote.AddLineCheck(_data.laneNote, line);
    }

    /// <summary>
    /// Reuses the first idle dual line or instantiates one, and links the two note transforms under
    /// the beat index that RemoveLineDual later uses.
    /// </summary>
    public void SpawnLineDual(Transform _startPos , Transform _lastPos , int _indexLine) // Spawn Line Dual 2 PointNote
    {
        LineDualNote line = lineDualNote;
        bool isSpawn = true;
        for (int i = 0; i < listLineDualNote.Count; i++)
        {
            if (listLineDualNote[i].isUpdate == false)
            {
                line = listLineDualNote[i];
                isSpawn = false;
                break;
            }
        }
        if (isSpawn)
        {
            line = Instantiate(lineDualNote);
        }
        line.Init(_startPos ,_lastPos , _indexLine);
        checkScoreNote.AddLineDual(line);
    }

    /// <summary>
    /// Clears a missed note in this order: its dual line if it has one, its beat entry, its lane
    /// entry, and then the miss is counted.
    /// </summary>
    private void HandleActionDestoryNote(int _lane, PatternNote.DataNote _data, int _indexNote)
    {
        if (_data.isDual) // Destory Note miss
        {
            checkScoreNote.RemoveLineDual(_indexNote);
        }
        checkScoreNote.RemoveBeatNote(_indexNote, _data.laneNote);
        checkScoreNote.RemoveListLaneNote(_lane, _data.typeNote);
        checkScoreNote.MissNote(_data.typeNote,_lane);
    }

    public void SetFalseNoteExit()
    {
        for (int i = 0; i < listHoldNoteLine.Count; i++)
        {
            // Lines finish out of order, so an idle line may sit before an active one.
            if(listHoldNoteLine[i].isUpdate == false) { continue; }
            listHoldNoteLine[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < listLineDualNote.Count; i++)
        {
            if (listLineDualNote[i].isUpdate == false) { continue; }
            listLineDualNote[i].gameObject.SetActive(false);
        }

        // Only active notes are switched off, so idle pool entries are left as they are.
        for (int i = 0; i < listMovetoPointA.Count; i++)
        {
            if (listMovetoPointA[i].isActive == true)
            {
                listMovetoPointA[i].SetActiveNote(false);
            }
        }
    }

    /// <summary>
    /// Must be called before CheckSpawn, because patternNote is read there.
    /// </summary>
    public void SetStartNote(PatternNote _patterNote, float _speed,float _timeNoteEnd)
    {
        patternNote = _patterNote;
        speed = _speed;
        timeNoteEnd = _timeNoteEnd;
        countBeat = 0;
        GameObject _objParentNote = new GameObject();
        _objParentNote.name = "ParentNotePool";
        GameObject _objParentLine = new GameObject();
        _objParentLine.name = "ParentLinePool";
        GameObject _objDualLine = new GameObject();
        _objDualLine.name = "ParentLinePool";
        // The bound is inclusive, so 81 of each pooled object are created.
        for (int i = 0; i <= 80; i++)
        {
            MovetoPointA _tmNote = Instantiate(notes);
            HoldNoteLine _holdLine = Instantiate(noteHold);
            LineDualNote _dualLine = Instantiate(lineDualNote);
            _tmNote.transform.SetParent(_objParentNote.transform);
            _holdLine.transform.SetParent(_objParentLine.transform);
            _dualLine.transform.SetParent(_objDualLine.transform);
            _tmNote.SetActiveNote(false);
            _holdLine.CloseLine();
            _dualLine.CloseLine();
            listMovetoPointA.Add(_tmNote);
            listHoldNoteLine.Add(_holdLine);
            listLineDualNote.Add(_dualLine);
        }
    }

}
