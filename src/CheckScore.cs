/*
 * Judges player input against queued notes on six lanes, turning the timing of each hit into a
 * grade and passing it to CheckSkillPassive for scoring. Init must run first, because it builds
 * the per-lane note queues, the per-lane hold states and the timing windows. Spawned notes, hold
 * lines and beat groups are pushed in through the Add methods. CheckScoreNote is also handed to
 * notes as their input callback. It judges only the front note of a lane, and only while that note
 * belongs to the front beat, then pops both. Hold notes share state: the holdFirst hit stores its
 * time, later hold and holdLast inputs are graded with it, and losing a hold disarms and discards
 * the rest of that hold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CheckScore : MonoBehaviour
{
    /// <summary>
    /// Per-lane queues, front first: the notes awaiting judgement and the lane's hold lines;
    /// IsCheckNote is true while at least one note is queued.
    /// </summary>
    public class LaneNote
    {
        public List<MovetoPointA> listMovetoPointA;
        public List<HoldNoteLine> listLine;
        public bool IsCheckNote
        {
            get{
                if(listMovetoPointA.Count <= 0)
                    return false;
                return true;
            }
        }

        public LaneNote()
        {
            listMovetoPointA = new List<MovetoPointA>();
            listLine = new List<HoldNoteLine>();
        }
    }
    /// <summary>
    /// One lane's hold states kept as a queue: entry 0 is the hold being judged and is dropped when
    /// its holdLast is removed, while SetDefaultDataInputLane appends new entries at the back.
    /// </summary>
    public class DataInput
    {
        public List<DataHold>listDataHold;

        
        /// <summary>
        /// isHold is set when the holdFirst is hit and cleared at holdLast or on loss; TimeNoteHold
        /// keeps the holdFirst's timing so later hold notes are graded with it; isLost marks a
        /// failed hold.
        /// </summary>
        public class DataHold
        {
            public bool isHold;
            public bool isLost;
            public float TimeNoteHold;
        }


        public DataInput()
        {
            listDataHold = new List<DataHold>();
        }
    }

    /// <summary>
    /// Keyed by the lane number as a string, "0" to "5" after Init; any other lane throws
    /// KeyNotFoundException on lookup.
    /// </summary>
    private Dictionary<string,LaneNote> dicLaneNote;
    public UIPageGamePlay uipageGamePlay;
    public CheckSkillPassive checkSkillPassive;
    /// <summary>
    /// Indexed by lane; a hold line is re-anchored here when its holdFirst leaves the queue.
    /// </summary>
    public List<Transform> listEndLine;
    public List<PointNoteA>listLanePoint;

    public SetMaskBtn particleManager;
    public List<LineDualNote> listLineDualNote;

     int CheckRemoveDualLine = 0;
    /// <summary>
    /// Must run before any other call; it rebuilds the lane queues, hold states and pending beats,
    /// so calling it again discards everything queued. The six entries fix valid lanes at 0 to 5.
    /// </summary>
    public void Init(float _timePerfect,float _rangeTimeScoreFront,float _rangeTimeScoreBack,float _damage,int _basePowerTeam,int _baseScoreGame)
    {
        dicLaneNote = new Dictionary<string, LaneNote>();
        dicLaneNote.Add("0", new LaneNote());
        dicLaneNote.Add("1", new LaneNote());
        dicLaneNote.Add("2", new LaneNote());
        dicLaneNote.Add("3", new LaneNote());
        dicLaneNote.Add("4", new LaneNote());
        dicLaneNote.Add("5", new LaneNote());

        listDataInput = new List<DataInput>();
        listDataInput.Add(new DataInput());
        listDataInput.Add(new DataInput());
        listDataInput.Add(new DataInput());
        listDataInput.Add(new DataInput());
        listDataInput.Add(new DataInput());
        listDataInput.Add(new DataInput());

        listBeatNote = new List<PatternNote.BeatNotes>();
        
        baseScoreTeam = _basePowerTeam;
        baseScoreGame = _baseScoreGame;
        typeScoreDual1 = eTypeScore.none;
        indexNoteDual = -1;

        CheckRemoveDualLine = 0;
        timePerfect = _timePerfect;
        damageMiss = _damage;
        rangeTimeScoreFront = _rangeTimeScoreFront;
        rangeTimeScoreBack = _rangeTimeScoreBack;
        // RageScore reads timePerfect and both ranges, so it has to come after they are assigned.
        RageScore();
        isCheckDualNote = false;   
    }


    /// <summary>
    /// Appends to the back of the lane queue; notes are judged strictly in the order added.
    /// </summary>
    public void AddNoteCheck(int _lane,MovetoPointA _note)
    {
        dicLaneNote[_lane.ToString()].listMovetoPointA.Add(_note);
    }


    public void AddLineCheck(int _lane,HoldNoteLine _line)
    {
        dicLaneNote[_lane.ToString()].listLine.Add(_line);
    }

    public void AddLineDual(LineDualNote _LineDualNote)
    {
        listLineDualNote.Add(_LineDualNote);
    }


    public void AddBeatNote(PatternNote.BeatNotes _patternBeatNote)
    {
        listBeatNote.Add(_patternBeatNote);
    }

    /// <summary>
    /// Moves the end of the most recently added hold line on the lane; needs at least one line
    /// queued, or index -1 throws.
    /// </summary>
    public void UpdateLineLast(int _lineLane, Transform _lastPos)
    {
        int lastLine = dicLaneNote[_lineLane.ToString()].listLine.Count - 1;
        dicLaneNote[_lineLane.ToString()].listLine[lastLine].UpdateLastPos(_lastPos);
    }






    /// <summary>
    /// Pops the lane's front note. For a holdFirst, the front hold line is re-anchored to the
    /// lane's end line, and CheckLostHold with false fails the hold if it is not being held,
    /// meaning the holdFirst left the queue without a successful hit.
    /// </summary>
    void RemoveNoteCheck(int _lane)
    {

        if (dicLaneNote[_lane.ToString()].listMovetoPointA[0].dataNote.typeNote == PatternNote.DataNote.ETypeNote.holdFirst)
        {
            dicLaneNote[_lane.ToString()].listLine[0].UpdateStartPos(listEndLine[_lane]);
            CheckLostHold(_lane,false);
        }

        dicLaneNote[_lane.ToString()].listMovetoPointA[0].ClearTimeActiveInput();
        dicLaneNote[_lane.ToString()].listMovetoPointA[0].SetActiveNote(false);
        dicLaneNote[_lane.ToString()].listMovetoPointA.RemoveAt(0);
    }

    /// <summary>
    /// Closes and pops the lane's oldest hold line; called once its holdLast is gone.
    /// </summary>
    void RemoveLineCheck(int _lane)
    {
        
        dicLaneNote[_lane.ToString()].listLine[0].CloseLine();
        dicLaneNote[_lane.ToString()].listLine.RemoveAt(0);
    }
    /// <summary>
    /// Removes this lane's entries from the pending beats, from the front beat through the beat
    /// holding the lane's holdLast, so a failed hold no longer blocks later beats. Acts only when
    /// the front beat has the lane in its first or second entry.
    /// </summary>
    public void ClearIndexHold(int _lane)
    {
        if (listBeatNote.Count <= 0)
        {
            return;
        }
        int lane_Index = -1;
        if (listBeatNote[0].listDataNote[0].laneNote == _lane)
        {
            lane_Index = 0;
        }
        else if (listBeatNote[0].listDataNote.Count > 1 
            && listBeatNote[0].listDataNote[1].laneNote == _lane)
        {
            lane_Index = 1;
        }

        if (lane_Index == -1)
        {
            return;
        }
        
        // The lane's column is looked up in each beat, since a later beat may hold the lane in
        // another column or not at all.
        int countBeatNote = 0;
        // Counts beats up to and including the holdLast; without one, every pending beat is
        // counted.
        for (int i = 0; i < listBeatNote.Count; i++)
        {
            countBeatNote++;
            int k = listBeatNote[i].listDataNote.FindIndex(n => n.laneNote == _lane);
            if (k >= 0 && listBeatNote[i].listDataNote[k].typeNote == PatternNote.DataNote.ETypeNote.holdLast)
            {
                break;
            }
        }
        
        // Walks backward so RemoveAt(i) never shifts a beat not yet visited. Example: beats [lane
        // 2 holdFirst], [lane 2 hold, lane 4 tap], [lane 2 holdLast] give a count of 3; the first
        // and last become empty and are dropped, the middle keeps the lane 4 tap.
        for (int i = countBeatNote-1; i >= 0; i--)
        {
            int k = listBeatNote[i].listDataNote.FindIndex(n => n.laneNote == _lane);
            if (k < 0)
            {
                continue;
            }
            listBeatNote[i].listDataNote.RemoveAt(k);
            if (listBeatNote[i].listDataNote.Count <= 0)
            {
                listBeatNote.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Closes the oldest dual line only when its indexLine equals the judged note's index;
    /// otherwise nothing changes.
    /// </summary>
    public void RemoveLineDual(int _index)
    {
        if(listLineDualNote.Count <= 0)
        {
            return;
        }
        if (listLineDualNote[0].indexLine == _index)
        {
            listLineDualNote[0].CloseLine();
            listLineDualNote.RemoveAt(0);
        }
    }

    /// <summary>
    /// Acts only if the front beat has the given index. The first entry is removed when its lane
    /// matches; otherwise the second entry is removed when one exists, without comparing its lane.
    /// An emptied beat is dropped so the next beat becomes the front.
    /// </summary>
    public void RemoveBeatNote(int _indexBeat,int _laneNote)
    {
        if(listBeatNote.Count <= 0)
        {
            return;
        }
        if (listBeatNote[0].indexBeat == _indexBeat)
        {
            if (listBeatNote[0].listDataNote[0].laneNote == _laneNote)
            {
                listBeatNote[0].listDataNote.RemoveAt(0);
            }
            else if(listBeatNote[0].listDataNote.Count > 1)
            {
                listBeatNote[0].listDataNote.RemoveAt(1);
            }
            
            if (listBeatNote[0].listDataNote.Count <= 0)
            {
                listBeatNote.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// For a holdLast, popping the note also ends the hold: its state (entry 0) and its front line
    /// are discarded.
    /// </summary>
    public void RemoveListLaneNote(int _lane, PatternNote.DataNote.ETypeNote _typeNote)
    {
        RemoveNoteCheck(_lane);
        if (_typeNote == PatternNote.DataNote.ETypeNote.holdLast)
        {
            listDataInput[_lane].listDataHold.RemoveAt(0);
            RemoveLineCheck(_lane);
        }
    }
    public void LineFailHold(int _lane)
    {
        dicLaneNote[_lane.ToString()].listLine[0].LineFail();
    }

    /// <summary>
    /// Fails the current hold when its isHold flag equals _isHold: true is passed when an active
    /// hold is released, false when a holdFirst leaves the queue un-held. Failing marks the entry
    /// lost, zeroes it, disarms notes up to the holdLast, strips the hold's beats, shows the line
    /// as failed and turns the lane mask off. Does nothing when the lane has no hold entry.
    /// </summary>
    void CheckLostHold(int _lane, bool _isHold)
    {
        if (listDataInput[_lane].listDataHold.Count == 0)
            return;
        if (listDataInput[_lane].listDataHold[0].isHold == _isHold)
        {
            listDataInput[_lane].listDataHold[0].isLost = true;
            listDataInput[_lane].listDataHold[0].isHold = false;

            listDataInput[_lane].listDataHold[0].TimeNoteHold = 0;
            ClearTimeActiveNote(_lane);
            ClearIndexHold(_lane);
            LineFailHold(_lane);
            particleManager.SetMask(_lane, false);
        }
       
    }

    /// <summary>
    /// This reads the latest hold entry for the lane. A lost hold, or one whose holdFirst never
    /// spawned (no entry), deactivates the note; otherwise the note is armed with the hold start
    /// time.
    /// </summary>
    public bool CheckLostNote(MovetoPointA _note)
    {
        bool Lost = false;
        int lastListIndex = listDataInput[_note.laneNote].listDataHold.Count - 1;

        if (lastListIndex < 0 || listDataInput[_note.laneNote].listDataHold[lastListIndex].isLost)
        {
            _note.ClearTimeActiveInput();
            Lost = true;
        }
        else
        {
           // The armed note reports its input back through CheckScoreNote.
           _note.SetTimeActiveInput(listDataInput[_note.laneNote].listDataHold[lastListIndex].TimeNoteHold, CheckScoreNote);
        }

        return Lost;
    }
    /// <summary>
    /// Appends a fresh hold state, neither held nor lost, at the back; CheckScoreNote works on
    /// entry 0 and RemoveListLaneNote drops it at holdLast.
    /// </summary>
    public void SetDefaultDataInputLane(int _lane)
    {
        DataInput.DataHold dataHold = new DataInput.DataHold();
        dataHold.isHold = false;
        dataHold.TimeNoteHold = 0;
        dataHold.isLost = false;

        listDataInput[_lane].listDataHold.Add(dataHold);
    }

    /// <summary>
    /// Arms the lane's notes from the front through the first holdLast inclusive; with no holdLast
    /// queued, every note on the lane is armed.
    /// </summary>
    public void SetTimeActiveNote(int _lane, float _timeActive,Action<int, ControllerbtnCanvas.eTypeInput> _callback)
    {
        for (int i = 0; i < dicLaneNote[_lane.ToString()].listMovetoPointA.Count; i++)
        {
            dicLaneNote[_lane.ToString()].listMovetoPointA[i].SetTimeActiveInput(_timeActive, _callback);
            if (dicLaneNote[_lane.ToString()].listMovetoPointA[i].dataNote.typeNote == PatternNote.DataNote.ETypeNote.holdLast)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Disarms the same range SetTimeActiveNote arms: from the front through the first holdLast.
    /// </summary>
    public void ClearTimeActiveNote(int _lane)
    {
        for (int i = 0; i < dicLaneNote[_lane.ToString()].listMovetoPointA.Count; i++)
        {
            dicLaneNote[_lane.ToString()].listMovetoPointA[i].ClearTimeActiveInput();
            if (dicLaneNote[_lane.ToString()].listMovetoPointA[i].dataNote.typeNote == PatternNote.DataNote.ETypeNote.holdLast)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Grades one input on a lane. When the grade is not none, it scores, plays effects and
    /// dequeues the note; an input outside the GOOD window leaves the note queued. typeScore is
    /// reset first so it reflects only this call.
    /// </summary>
    public void CheckScoreNote(int _lanePoint, ControllerbtnCanvas.eTypeInput _typeInput)
    {
        typeScore = CheckScore.eTypeScore.none;
        bool isFestivalNote = false;
        if (!dicLaneNote[_lanePoint.ToString()].IsCheckNote || listBeatNote.Count <= 0)
        {
            return;
        }
        // Only the note of the earliest pending beat can be judged; exitHold skips this check so a
        // release is always handled.
        if(dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].indexNote != listBeatNote[0].indexBeat && _typeInput != ControllerbtnCanvas.eTypeInput.exitHold)
        {
            return;
        }

        // A held finger grades hold and holdLast notes with the holdFirst's stored time, not the
        // note's own time; at holdLast the hold is released and its effects stopped.
        if (_typeInput == ControllerbtnCanvas.eTypeInput.hold)
        {
            if (dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote != PatternNote.DataNote.ETypeNote.hold)
            {
                if (dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote == PatternNote.DataNote.ETypeNote.holdLast)
                {
                    listDataInput[_lanePoint].listDataHold[0].isHold = false;
                    particleManager.SetMask(_lanePoint, false);
                    ParticlePlay(_lanePoint, ControllerbtnCanvas.eTypeInput.exitHold, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.isDual);
                }
            }
            typeScore = NoteStatus(listDataInput[_lanePoint].listDataHold[0].TimeNoteHold);
        }

        // A release fails the hold if it was still active; exitHold matches no note type, so the
        // call then returns at the next check.
        if(_typeInput == ControllerbtnCanvas.eTypeInput.exitHold)
        {
            CheckLostHold(_lanePoint, true);
            particleManager.SetMask(_lanePoint, false);
            ParticlePlay(_lanePoint, ControllerbtnCanvas.eTypeInput.exitHold, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.isDual);
        }

       // Mismatched input, such as a tap on a flick note, is ignored here without scoring.
       if(!CheckInputMatchNote(_typeInput, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote))
            return;
       
        if(typeScore == eTypeScore.none)
            typeScore = NoteStatus(dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].timeNote);
       
        if(typeScore != eTypeScore.none)
        {
            // A hit holdFirst starts the hold: it stores the note's timeNote and arms the
            // following notes through the holdLast so they call back here.
            if (dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote == PatternNote.DataNote.ETypeNote.holdFirst)
            {
                int holdIndex = 0;
                listDataInput[_lanePoint].listDataHold[holdIndex].isHold = true;
                listDataInput[_lanePoint].listDataHold[holdIndex].TimeNoteHold = dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].timeNote;
                SetTimeActiveNote(_lanePoint,listDataInput[_lanePoint].listDataHold[holdIndex].TimeNoteHold,CheckScoreNote);

                ParticlePlay(_lanePoint, ControllerbtnCanvas.eTypeInput.holdFirst,dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.isDual);
                particleManager.SetMask(_lanePoint, true);
            }

            if (dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].isFestival)
            {
                isFestivalNote = true;
            }

            // The two notes of a dual pair share an indexNote; GetDual is true only for the second
            // when both grades match. RemoveLineDual closes the front dual line if it belongs to
            // this note.
            if (dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.isDual)
            {
                if (GetDual(typeScore, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].indexNote, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].timeNote))
                {
                    
                    CalculateScore(dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote, typeScore, _lanePoint,true, isFestivalNote,true, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].indexNote);
                }
                else
                {
                    CalculateScore(dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote, typeScore, _lanePoint, false, isFestivalNote,true, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].indexNote);
                }
                RemoveLineDual(dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].indexNote);

            }
            else
            {
                CalculateScore(dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote, typeScore, _lanePoint, false, isFestivalNote, false, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].indexNote);
            }

            ParticlePlay(_lanePoint, _typeInput, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.isDual);

            if (dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote != PatternNote.DataNote.ETypeNote.hold)
            {
                particleManager.PlayParticle(_lanePoint,dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.isDual);
            }
            // The beat entry is removed before the note is popped, because both calls read the
            // front note.
            RemoveBeatNote(dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].indexNote, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].laneNote);
            RemoveListLaneNote(_lanePoint, dicLaneNote[_lanePoint.ToString()].listMovetoPointA[0].dataNote.typeNote);
        }
    }
    public void ParticlePlay(int _lanePoint, ControllerbtnCanvas.eTypeInput _typeInput,bool _isDualNote)
    {
        particleManager.PlayParticle(_lanePoint, _typeInput, _isDualNote);
    }
    /// <summary>
    /// Forwards the grade and the points NoteStatus left in scorePlayer; _isDual is the
    /// matched-pair result, _isDualNote whether the note is a dual note at all.
    /// </summary>
    void CalculateScore
        (PatternNote.DataNote.ETypeNote _typeNote,eTypeScore _typeScore,int _lane,bool _isDual, bool _isFestivalNote,bool _isDualNote,int _indexNote)
    {
        checkSkillPassive.CalculateScore(scorePlayer,_typeNote,_typeScore,_lane,_isDual,_isFestivalNote, _isDualNote, _indexNote);
    }


    /// <summary>
    /// A holdLast costs nothing and a hold costs a tenth of the damage, so damageMiss 10 gives 1.
    /// </summary>
    public void MissNote(PatternNote.DataNote.ETypeNote _typeNote,int _lane)
    {
        if (_typeNote == PatternNote.DataNote.ETypeNote.holdLast)
            return;
        float _damage = damageMiss;
        if (_typeNote == PatternNote.DataNote.ETypeNote.hold)
            _damage = (damageMiss * 0.1f);
        
        checkSkillPassive.MissNoteCheck(_lane, _damage);
        uipageGamePlay.ShowImageScore("MISS");
    }

    /// <summary>
    /// tap hits tap and holdFirst, swipeL and swipeR hit the matching flick, hold hits hold and
    /// holdLast; every other pair, including any exitHold, returns false.
    /// </summary>
    bool CheckInputMatchNote (ControllerbtnCanvas.eTypeInput _typeInput, PatternNote.DataNote.ETypeNote _typeNote)
    {
        bool CheckInput = false;
        if(_typeInput == ControllerbtnCanvas.eTypeInput.tap && _typeNote == PatternNote.DataNote.ETypeNote.tap)
            CheckInput = true;
        
        if(_typeInput == ControllerbtnCanvas.eTypeInput.swipeL && _typeNote == PatternNote.DataNote.ETypeNote.flickLeft)
            CheckInput =true;

        if(_typeInput == ControllerbtnCanvas.eTypeInput.swipeR && _typeNote == PatternNote.DataNote.ETypeNote.flickRight)
            CheckInput =true;
        
        if(_typeInput == ControllerbtnCanvas.eTypeInput.tap && _typeNote == PatternNote.DataNote.ETypeNote.holdFirst)
            CheckInput = true;
        
        if(_typeInput == ControllerbtnCanvas.eTypeInput.hold && _typeNote == PatternNote.DataNote.ETypeNote.hold)
            CheckInput =true;
        if (_typeInput == ControllerbtnCanvas.eTypeInput.hold && _typeNote == PatternNote.DataNote.ETypeNote.holdLast)
            CheckInput = true;

        return CheckInput;
    }


    /// <summary>
    /// Builds nested windows around timePerfect at a quarter, half, three quarters and all of each
    /// range. Example: timePerfect 1.0 and both ranges 0.2 give FANTASTIC [0.95, 1.05), PERFECT
    /// [0.9, 1.1), GREAT [0.85, 1.15), GOOD [0.8, 1.2).
    /// </summary>
    void RageScore()
    {
        fantasticScoreBack = timePerfect+(rangeTimeScoreBack * 0.25f);
        fantasticScoreFront = timePerfect-(rangeTimeScoreFront * 0.25f); 

        perfectScoreBack = timePerfect+(rangeTimeScoreBack * 0.5f); 
        perfectScoreFront = timePerfect-(rangeTimeScoreFront * 0.5f); 

        greatScoreBack = timePerfect+(rangeTimeScoreBack * 0.75f); 
        greatScoreFront = timePerfect-(rangeTimeScoreFront * 0.75f); 

        goodScoreBack = timePerfect+rangeTimeScoreBack; 
        goodScoreFront = timePerfect-rangeTimeScoreFront; 
    }


    /// <summary>
    /// Tests windows from narrowest outward, so the best matching grade wins, and stores the points
    /// in scorePlayer as a side effect: the full base sum, then 90%, 50% and 20%. Example: 1000
    /// plus 200 gives 600 for GREAT; outside GOOD it returns none and 0.
    /// </summary>
    eTypeScore NoteStatus(float _timeNote)
    {

        
        eTypeScore scoreStatus= eTypeScore.none;
        int score= 0;
        float timeNote = _timeNote;
        if(timeNote < fantasticScoreBack && timeNote >= fantasticScoreFront)
        {
            scoreStatus= CheckScore.eTypeScore.FANTASTIC;
            score = (baseScoreGame + baseScoreTeam);
        }
        else if(timeNote < perfectScoreBack && timeNote >= perfectScoreFront)
        {
            scoreStatus= CheckScore.eTypeScore.PERFECT;
            score = (int)((baseScoreGame + baseScoreTeam)*0.9f);
       
        }else if(timeNote < greatScoreBack && timeNote >= greatScoreFront)
        {
            scoreStatus= CheckScore.eTypeScore.GREAT;
            score = (int)((baseScoreGame + baseScoreTeam)*0.5f);
        
        }else if(timeNote < goodScoreBack && timeNote >= goodScoreFront)
        {
            scoreStatus= CheckScore.eTypeScore.GOOD;
             score = (int)((baseScoreGame + baseScoreTeam)*0.2f);
        }

        scorePlayer = score;

        return scoreStatus;
    }

    /// <summary>
    /// The first note of a pair stores its grade and index and returns false; a later call with the
    /// same index returns true only if the grades match, then clears. A new index arriving first
    /// overwrites the stored one.
    /// </summary>
    bool GetDual(eTypeScore _typescoreNoteDual,int _indexNote,float _timeNote)
    {

        bool isDual = false;

        
        if(indexNoteDual != _indexNote)
        {
            typeScoreDual1 = _typescoreNoteDual;
            indexNoteDual = _indexNote;
        }
        else
        {            
            if(typeScoreDual1 == _typescoreNoteDual)
            {
                isDual = true;
            }
           ClearDual();
        }

        return isDual;

    }

    void ClearDual()
    {
        typeScoreDual1 = eTypeScore.none;
        indexNoteDual = -1;
    }

    /// <summary>
    /// none (-1) means no grade; the rest run from Miss (0) up to FANTASTIC (4).
    /// </summary>
    public enum eTypeScore
    {
        none = -1,
        Miss,
        GOOD,
        GREAT,
        PERFECT,
        FANTASTIC
    }
    float timePerfect;
    float rangeTimeScoreFront;
    float rangeTimeScoreBack;

    float goodScoreBack;
    float goodScoreFront; 
    float greatScoreBack;
    float greatScoreFront;
    float perfectScoreBack;
    float perfectScoreFront;
    float fantasticScoreBack;
    float fantasticScoreFront;

    /// <summary>
    /// Overwritten by Init.
    /// </summary>
    float damageMiss =  10;
    float missScore;
    /// <summary>
    /// Points from the last NoteStatus call, read by CalculateScore.
    /// </summary>
    int scorePlayer;

    public int baseScoreTeam;
    public int baseScoreGame;

    bool isCheckDualNote;

    List<DataInput>listDataInput;

    /// <summary>
    /// Pending beat groups, front first; a note is judged only while its indexNote equals the front
    /// group's indexBeat.
    /// </summary>
    public List<PatternNote.BeatNotes> listBeatNote;

    /// <summary>
    /// Grade from the latest CheckScoreNote call; none when that call returned early.
    /// </summary>
    public eTypeScore typeScore;
    /// <summary>
    /// With indexNoteDual, the open first half of a dual pair for GetDual; none and -1 when no pair
    /// is open.
    /// </summary>
    public eTypeScore typeScoreDual1;
    public int indexNoteDual;





}
