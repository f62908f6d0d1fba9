/*
 * Runs one song session from setup to completion. Init sets the early hit window from the speed
 * index, derives delayMove, the time a note takes from spawnPoint to pointNoteCheck, starts the
 * music silently with PlayScheduled, and hands pattern and timings to the spawner, the score
 * checker and the beat driver. Update's CheckDelaySong measures how long the scheduled audio took
 * to start, then stops it and keeps that latency in timedelaySong. StartSong, called after the
 * countdown, unpauses, raises the volume and starts the beats shifted by travel time minus
 * latency. Completion reports through actionCompleteSong.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestScript : MonoBehaviour
{
    public GameObject blockPause;
    public GameObject PauseMV;
    public BaseShootBeats baseShootBeats;
    public PagePreviewStage pagePreviewStage;
    public PatternNote patternNote;
    public RandomNotes spawnNote;
    public CheckScore checkScore;
    public GamePlayScore gamePlayScore;
    public GameObject textReady;
    public Transform spawnPoint;
    public Transform pointNoteCheck;
    public float speedNote = 300;
    public AudioSource audioSources;
    public AudioSource clap;
    public AudioClip clipClap;
    public List<AudioSource> listAudiosClap;
    public List<GameObject> listLanes;
    public Animator testAnimTimeScale;
    public Camera camera;
    /// <summary>
    /// Early and late hit windows in seconds; Init overrides the early one only for speed indices 0
    /// to 2, and other indices keep the current value.
    /// </summary>
    private float timeCheckScorefront = 0.13f;
    private float timeCheckScoreBack = 0.12f;
    public float delayMove = 0;
    public bool isPause = false;
    public bool isUnPause = false;
    private float timebeats = 0;
    private int countBeat = 0;
    private float delayDps = 0;
    public float timedelaySong = 0;
    private float timeDelay = 0;
    private bool isPlaySong = false;
    private bool isCheckDelaySong = false;
    private float timeNoteEnd = 0;
    private float timeCountSong = 0;
    private float timeReadyUnpause = 0;
    private bool isMvMode = false;
    private bool is3DMode = false;
    public System.Action<bool, GamePlayScore.DataScorePlay> actionCompleteSong;
    public void Init(int _indexSpeed, float _speed, AudioClip _music, PatternNote _patternNote, float _damage, bool _isMvMode, bool _is3DMode, int _basePowerTeam, int _baseScoreGame)
    {
        if (_indexSpeed == 0)
        {
            // Index 0 gives 0.2 s, 1 gives 0.18 s, 2 gives 0.14 s.
            timeCheckScorefront = 0.2f;
        }
        else if (_indexSpeed == 1)
        {
            timeCheckScorefront = 0.18f;
        }
        else if (_indexSpeed == 2)
        {
            timeCheckScorefront = 0.14f;
        }
        audioSources.clip = _music;
        speedNote = _speed;
        // Only the Z distance counts: 600 units apart at speed 300 gives delayMove 2 seconds.
        delayMove = Mathf.Abs(pointNoteCheck.transform.position.z - spawnPoint.transform.position.z) / speedNote;
        isMvMode = _isMvMode;
        is3DMode = _is3DMode;
        // A note lasts its travel time plus the late window, e.g. 2 + 0.12 = 2.12 s.
        timeNoteEnd = delayMove + timeCheckScoreBack;
        timeDelay = 3;
        countBeat = 0;
        clap.Play();
        timedelaySong = 0;
        timeReadyUnpause = 3.5f;
        // Silent so the latency-measuring playback below cannot be heard; StartSong restores 0.3.
        audioSources.volume = 0f;
        patternNote = _patternNote;
        // An empty pattern only logs, and setup continues.
        if (patternNote.listBeatNotes.Count <= 0)
        {
            Debug.Log("NO NOTE IN PATTERN NOTE");
        }
        if (is3DMode)
            pagePreviewStage.SetStandCharacter();
        pagePreviewStage.FadeOpenGamePlay();
        spawnNote.SetStartNote(patternNote, speedNote, timeNoteEnd);
        checkScore.Init(delayMove, timeCheckScorefront, timeCheckScoreBack, _damage, _basePowerTeam, _baseScoreGame);
        isPause = false;
        isUnPause = false;
        isPlaySong = false;
        baseShootBeats.SetSong(audioSources, patternNote.bpmSong, patternNote.rateBeat);
        // Scheduled at the current DSP time; CheckDelaySong then measures when playback really
        // starts.
        audioSources.PlayScheduled(AudioSettings.dspTime);
        isCheckDelaySong = true;
        if (isMvMode)
            PauseMV.SetActive(true);
    }
    public void SetLane(List<BtnNote> _listBtn)
    {
        for (int i = 0; i < 6; i++)
        {
            listLanes[i].transform.position = camera.ScreenToWorldPoint(new Vector3(_listBtn[i].transform.position.x, _listBtn[i].transform.position.y, 10f));
        }
    }
    public void Update()
    {
        CheckDelaySong();
    }
    public void CheckDelaySong()
    {
        if (!isPlaySong)
        {
            // DSP time is captured once, on the first Update after scheduling.
            if (isCheckDelaySong)
            {
                delayDps = (float)AudioSettings.dspTime;
                isCheckDelaySong = false;
            }
            // On the first frame the clip position has moved, playback stops and the gap is kept:
            // captured at 10.00 and seen playing at 10.05 gives timedelaySong 0.05.
            if (audioSources.time > 0)
            {
                audioSources.Stop();
                isPlaySong = true;
                timedelaySong = (float)AudioSettings.dspTime - delayDps;
                
            }
        }
    }

    /// <summary>
    /// Restarts the latency measurement from scratch.
    /// </summary>
    public void PlayDelaySong()
    {
        audioSources.Stop();
        timedelaySong = 0;
        audioSources.PlayScheduled(AudioSettings.dspTime);
        isPlaySong = false;
        isCheckDelaySong = true;
    }

    public void HandleBeats(int _countBeast)
    {
        if (isMvMode) return;

        spawnNote.CheckSpawn(_countBeast);
    }
    public void StartSong()
    {
        Unpause();
        audioSources.volume = 0.3f;
        // Beats start after travel time less latency: delayMove 2 and latency 0.05 give 1.95 s.
        baseShootBeats.StartBeatSong(delayMove - timedelaySong);
        if (is3DMode)
            Invoke("StartAnimPlay", delayMove - timedelaySong);
    }
    void StartAnimPlay()
    {
        pagePreviewStage.StartGameplay();
    }
    public void PauseSong()
    {
        // Works as a toggle: the first call freezes time with timeScale 0, the next call unpauses
        // unless isUnPause is set.
        if (!isPause)
        {
            baseShootBeats.IsPause = true;
            isPause = true;
            Time.timeScale = 0;
            blockPause.SetActive(true);
        }
        else
        {
            if (isUnPause)
                return;
            Unpause();
        }

    }
    public void Unpause()
    {
        blockPause.SetActive(false);
        // Restoring timeScale also lets WaitForSeconds and Invoke timers run again.
        Time.timeScale = 1;
        baseShootBeats.IsPause = false;
        isUnPause = false;
        isPause = false;
    }

    /// <summary>
    /// Only MV mode completes here; normal play completes through SendEndNotetoEndSong.
    /// </summary>
    public void HandleEndSong()
    {
        if (isMvMode)
            SendComplete();
    }

    public void SendEndNotetoEndSong()
    {
        StartCoroutine("EndSongNaja");
    }
    /// <summary>
    /// Normal play reports true; MV mode reports false.
    /// </summary>
    public void SendComplete()
    {
        if (!isMvMode)
        {
            if (actionCompleteSong != null)
            {
                actionCompleteSong(true, gamePlayScore.scoreAllGamePlay);
            }
        }
        else actionCompleteSong?.Invoke(false, gamePlayScore.scoreAllGamePlay);


    }

    IEnumerator EndSongNaja()
    {
        // Waits one full note lifetime plus 0.2 s, e.g. 2.12 + 0.2 = 2.32 s, before reporting.
        yield return new WaitForSeconds(timeNoteEnd + 0.2f);
        SendComplete();
    }
}
