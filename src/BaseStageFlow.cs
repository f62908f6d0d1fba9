/*
 * Builds and runs a stage scene: PrepareStage spawns the stage prefab hidden at the spawn point
 * and gives it the camera and prepare asset, PrepareCharacter replaces the spawned characters and
 * hands them to that stage, and the preview, say-hi and gameplay calls delegate to CurrentStage.
 * PrepareStage must run before any other call, since the others dereference CurrentStage.
 * DoPreviewStage waits delay divided by speed before showing the preview, and a private worker
 * coroutine can run one delayed action at a time.
 */
using PubObject.Animations;
using StageTimeline;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Timeline;

public class BaseStageFlow : MonoBehaviour, IStageFlow
{
    [Header("Environment")]
    [SerializeField] Animator _stageCamera;
    [SerializeField] Transform stangeSpawnPoint;

    [Header("Asset")]
    [SerializeField] BaseStageArea _stagePrefab;
    [SerializeField] EmoteCharacter[] _characterPrefabs;

    [Header("Timeline")]
    [SerializeField] PrepareStageAsset _timelineAsset;
    
    TranslationConfig DefaultTranslateConfig = (TranslationConfig)0f;

    Coroutine _currentWorker;

    public Animator StageCamera => _stageCamera;
    public BaseStageArea StagePrefab { get => _stagePrefab; set => _stagePrefab = value; }
    public EmoteCharacter[] CharacterPrefabs { get => _characterPrefabs; set => _characterPrefabs = value; }
    public PrepareStageAsset PrepareAsset { get; set; }

    public EmoteCharacter[] currentCharacters;
    public BaseStageArea CurrentStage { get; private set; } = null;

    public void DoPreviewStage(Action onDone)
    {
        // The overload without a config plays the audience sound and then uses the default
        // translation config.
        SoundControlScript.PlaySound("sayhiAudience", false, -1f);

        DoPreviewStage(onDone, DefaultTranslateConfig);
    }



    public void DoPreviewStage(Action onDone, TranslationConfig config)
    {
        CurrentStage.gameObject.SetActive(true);
        // The wait is scaled by playback speed; for example, delay 2 with speed 2 waits 1 second
        // before the preview plays.
        StartCoroutine(WaitDelay(config.delay / config.speed, () =>
        {
            CurrentStage.PlayPreviewStage(config.speed, onDone);
        }));
    }

    public void DoSayHi(bool useSpecial, Action onDone)
    {
        DoSayHi(useSpecial, onDone, DefaultTranslateConfig);
    }

    public void DoSayHi(bool useSpecial, Action onDone, TranslationConfig config)
    {
        CurrentStage.PrepareHi();
        CurrentStage.PlaySayHi(useSpecial, onDone);
    }

    public void PrepareCharacter(Action onReady)
    {
        // Earlier characters are destroyed before new ones are spawned, and null entries are
        // skipped so slots whose object is already gone cause no error.
        if (currentCharacters != null)
            foreach (var item in currentCharacters)
                if (item != null) Destroy(item.gameObject);

        // The new array matches the prefab count one to one, so an empty prefab array hands the
        // stage an empty character set.
        currentCharacters = new EmoteCharacter[CharacterPrefabs.Length];

        for (int i = 0; i < CharacterPrefabs.Length; i++)
            currentCharacters[i] = Instantiate(CharacterPrefabs[i]);
            
        CurrentStage.SetCharacters(currentCharacters);
        onReady();
    }

    public void PrepareStage(Action onReady)
    {
        // The check comes before the old stage is torn down, so a missing prefab leaves any
        // current stage in place.
        if (StagePrefab == null)
            throw new System.Exception("StagePrefab was null!");

        if (CurrentStage != null)
        {
            // BeforeDestroy runs on the old stage before its object is destroyed.
            CurrentStage.BeforeDestroy();
            Destroy(CurrentStage.gameObject);
        }

        CurrentStage = Instantiate(StagePrefab, stangeSpawnPoint.position, stangeSpawnPoint.rotation);
        // The stage starts hidden; DoPreviewStage is what activates it.
        CurrentStage.gameObject.SetActive(false);

        CurrentStage.StageCamera = StageCamera;
        CurrentStage.StageAsset = PrepareAsset;

        onReady();
    }

    public void PrepareStartGameplay(TimelineAsset musicAsset, Action onReady)
    {
        CurrentStage.PrepareGameplay(musicAsset);
        onReady?.Invoke();
    }

    public void StartGameplay(string songName)
    {
        CurrentStage.PlayMusic(songName, null);
    }

    public void StopTimeline()
    {
        CurrentStage.StopTimeline();
    }

    void Reset()
    {
        // Editor Reset fills the camera from the main camera, so a main camera must exist when the
        // component is added.
        _stageCamera = Camera.main.GetComponent<Animator>();
    }

    void NewProgress(ActionWorker worker)
    {
        // Stopping the running worker first keeps at most one ProgressTranslate coroutine active.
        if (_currentWorker != null) StopCoroutine(_currentWorker);
        _currentWorker = StartCoroutine(ProgressTranslate(worker));
    }

    delegate IEnumerator DoAction(TranslationConfig config);

    struct ActionWorker
    {
        public TranslationConfig config;
        public DoAction doAction;
        public Action onDone;
    }

    IEnumerator ProgressTranslate(ActionWorker worker)
    {
        TranslationConfig tranConfig = worker.config;

        // A delay of zero or less skips the wait entirely.
        if (tranConfig.delay > 0)
        {
            yield return new WaitForSeconds(tranConfig.delay);
        }

        yield return worker.doAction(tranConfig);
        // The slot is cleared before onDone runs, so a new progress started from onDone is not
        // stopped by a stale handle.
        _currentWorker = null;

        worker.onDone?.Invoke();
    }

    IEnumerator WaitDelay(float delay, Action onDone)
    {
        yield return new WaitForSeconds(delay);
        onDone();
    }
}
