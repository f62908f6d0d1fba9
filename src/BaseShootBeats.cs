/*
 * Runs a beat clock for a song. SetSong derives the beat interval and the beat start times from
 * the clip length, and StartBeatSong arms the clock. Update then advances a timer on each unpaused
 * frame, starts playback on the first beat and raises OnBeat with each beat index. Once clip
 * length plus start delay has passed, it stops the song and raises OnEndSong. SetSong must run
 * first, because the other members read its audio source and beat list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;


public class BaseShootBeats : MonoBehaviour
{
    [Serializable]
    public class EventOnBeats : UnityEvent<int> { };    
    public EventOnBeats OnBeat;
    public UnityEvent OnEndSong;

    private AudioSource audioSong;
    private float bpmSong;
    private float timeBeat;
    private float timeDelaySong;
    private float nextBeat;
    private int indexBeat;

    private int maxBeat;    
    private List<float> listTimeBeats;

    private float startDelay = 10f;
    private float loopTime = 30f;
    
    private float currentTime;
    private bool isBeatCheck;
    private float currentDelay;
    private bool isPause;

    public int GetMaxBeat
    {
        get
        {
            return maxBeat;
        }
    }

    public List<float> GetListTimeBeat
    {
        get
        {
            return listTimeBeats;
        }
    }

    public int IndexBeat
    {
        set
        {            
            // Out-of-range indexes are ignored. For a valid index, the audio seeks to that beat's
            // time and the clock is realigned so the next beat falls one interval later, offset by
            // the start delay.
            if (value >= 0 && value < listTimeBeats.Count)
            {
                indexBeat = value;
                audioSong.time = listTimeBeats[indexBeat];
                nextBeat = audioSong.time + timeDelaySong + timeBeat;
                currentTime = audioSong.time + timeDelaySong;
            }
        }
        get
        {
            return indexBeat;
        }
    }

    public float TimeSong
    {
        set
        {
            if (value >= 0 && value <= audioSong.clip.length)
            {
                // Scans from the last beat backwards to find the latest beat at or before the
                // requested time. For example, with 0.5 s beats a request for 3.2 snaps to beat 6
                // at 3.0 s.
                for(int i = listTimeBeats.Count - 1; i >= 0; i--)
                {
                    if(value >= listTimeBeats[i])
                    {                        
                        indexBeat = i;
                        audioSong.time = listTimeBeats[indexBeat];
                        nextBeat = audioSong.time + timeDelaySong + timeBeat;
                        currentTime = audioSong.time + timeDelaySong;
                        break;
                    }
                }
            }
        }

        get
        {
            return audioSong.time;
        }
    }

    public bool IsPause
    {
        set
        {
            isPause = value;
            if (isPause)
            {
                audioSong.Pause();
            }
            else
            {
                audioSong.UnPause();
            }
        }
    }

    // Use this for initialization
    public void SetSong(AudioSource _audio, float _bpm, int _rateBeat = 1)
    {
        audioSong = _audio;
        bpmSong = _bpm;
        // At 120 bpm and rate 2 this is 0.25 s, so a 10.1 s clip gives ceil(40.4) = 41 beats at 0,
        // 0.25 ... 10.0 s.
        timeBeat = 60f / (_bpm * _rateBeat);

        maxBeat = Mathf.CeilToInt(_audio.clip.length / timeBeat);
        listTimeBeats = new List<float>();
        var timeSong = 0f;
        for(int i = 0; i < maxBeat; i++)
        {
            listTimeBeats.Add(timeSong + timeBeat * i);
        }
    }

    public void StartBeatSong(float _timeDelaySong = 0f)
    {
        // indexBeat -1 marks the song as not started, so the first beat in Update schedules
        // playback. isPause is reset directly rather than through IsPause, so the audio source's
        // pause state is left as it was.
        nextBeat = 0f;
        indexBeat = -1;
        currentTime = 0f;
        timeDelaySong = _timeDelaySong;
        isPause = false;
        isBeatCheck = true;
    }

    void PlaySong()
    {
        if(timeDelaySong > 0f)
        {
            audioSong.PlayScheduled((float)AudioSettings.dspTime + timeDelaySong);
        }
        else
        {
            audioSong.PlayScheduled((float)AudioSettings.dspTime);
        }        
    }

    // Update is called once per frame
    void Update ()
    {
        if (isBeatCheck && !isPause)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= audioSong.clip.length + timeDelaySong)
            {
                StopShootBeat();
                OnEndSong.Invoke();
            }
            else
            {                
                // At most one beat fires per frame; if a frame spans several intervals, the
                // remaining beats fire on the following frames.
                if (currentTime >= nextBeat)
                {
                    if (indexBeat == -1)
                    {
                        PlaySong();
                    }
                    nextBeat += timeBeat;
                    indexBeat++;
                    OnBeat.Invoke(indexBeat);
                }
            }
        }
    }

    public void StopShootBeat()
    {
        audioSong.Stop();
        isBeatCheck = false;
    }
}
