/*
 * Test harness for BaseStageFlow. After Start, a chain of completion handlers runs in order:
 * stage, then character models one at a time until listNameLoadModel is covered, then the say-hi
 * timeline, then the music timeline. The last handler prepares the stage and characters and starts
 * the preview, which chains into the say-hi. Each handler closes the loading display before
 * storing its result. Keys Q, W, E, R and A rerun single steps by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Timeline;
using System.Linq;
using PubObject.Animations;

public class StageTest : MonoBehaviour
{
    [Header("Asset")]
    public BaseStageArea stagePrefabs;
    public List<EmoteCharacter> characterPrefabs;
    public PrepareStageAsset stageAsset;
    public TimelineAsset musicAsset;

    [Header("System")]
    public BaseStageFlow stageFlow;
    public int simulateCharacter = 6;

    [Tooltip("Translation when using certain event")]
    public TranslationConfig translate = (TranslationConfig)1f;

    [Tooltip("First character use special say hi")]
    public bool useSpecialSayHi;

    public string songName = "Inamo";


    public List<string> listNameLoadModel;
    int countLoadNodelCharacter = 0;

    void Start()
    {
        LoadStage();
    }

    void LoadStage()
    {
    }

    void HandleLoadStageComplete(GameObject _objStage)
    {
        AssetLoading.CloseLoading();

        stagePrefabs = _objStage.GetComponent<BaseStageArea>();

        // The counter restarts at zero so character loading counts from the first model name.
        countLoadNodelCharacter = 0;
        LoadModelCharacter();
    }

    void LoadModelCharacter()
    {
    }

    void HandleLoadModelComplete(GameObject _objModel)
    {
        AssetLoading.CloseLoading();

        characterPrefabs.Add(_objModel.GetComponent<EmoteCharacter>());
        countLoadNodelCharacter++;

        // Once the number of loaded models reaches the name list size, loading moves on to the
        // timelines; otherwise the next model is requested.
        if (countLoadNodelCharacter >= listNameLoadModel.Count)
        {
            Debug.Log("LoadCharacter Success");

            LoadTimelineDefault();
        }
        else
        {
            LoadModelCharacter();
        }
    }

    void LoadTimelineDefault()
    {
    }

    void HandleLoadTimelineDefaultComplete(TimelineAsset _timeline)
    {
        AssetLoading.CloseLoading();

        stageAsset.sayHi = _timeline;

        LoadTimelineMusic();
    }


    void LoadTimelineMusic()
    {
    }

    void HandleLoadTimelineMusicComplete(TimelineAsset _timeline)
    {
        AssetLoading.CloseLoading();

        musicAsset = _timeline;

        // The stage must be prepared before the characters, because PrepareCharacter hands the
        // spawned characters to the current stage.
        PrepareStage();
        PrepareCharacter();
        DoPreviewStage();
    }


    void Reset()
    {
        // Editor Reset picks the first BaseStageFlow found in the scene.
        stageFlow = FindObjectOfType<BaseStageFlow>();
    }

    public void PrepareStage()
    {
        stageFlow.StagePrefab = stagePrefabs;
        stageFlow.PrepareAsset = stageAsset;
        stageFlow.PrepareStage(() => Debug.Log("Prepare Stage done!"));
    }

    public void PrepareCharacter()
    {
        // The count is capped at the smaller of the loaded prefabs and simulateCharacter; for
        // example, 8 prefabs with a cap of 6 give 6 characters, and 4 prefabs give 4.
        EmoteCharacter[] characters = new EmoteCharacter[Mathf.Min(characterPrefabs.Count, simulateCharacter)];
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i] = characterPrefabs[i];
        }
        stageFlow.CharacterPrefabs = characters;
        stageFlow.PrepareCharacter(() => Debug.Log("Prepare Character done!"));
    }

    public void DoPreviewStage()
    {
        stageFlow.DoPreviewStage(() =>
        {
            Debug.Log("Do Preview Stage done!");
            // SayHi runs only after the preview reports done.
            SayHi();
        }, translate);
    }

    public void SayHi()
    {
        stageFlow.DoSayHi(useSpecialSayHi, () =>
        {
            Debug.Log("Say hi done!");
        }, translate);
    }

    public void PrepareStartGameplay()
    {
        stageFlow.PrepareStartGameplay(musicAsset, () => Debug.Log("PrepareStartGameplay done!"));
    }

    public void StartGameplay()
    {
        stageFlow.StartGameplay(songName);
        Debug.Log("Gameplay Start!");
    }


    void Update()
    {
        // The else-if chain handles at most one key per frame, and Q redoes both stage and
        // character preparation.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            PrepareStage();
            PrepareCharacter();
        }

        else if (Input.GetKeyDown(KeyCode.W))
            DoPreviewStage();

        else if (Input.GetKeyDown(KeyCode.E))
            SayHi();

        else if (Input.GetKeyDown(KeyCode.R))
        {
            PrepareStartGameplay();
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            StartGameplay();
        }
    }
}
