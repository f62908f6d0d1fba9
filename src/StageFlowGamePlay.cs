/*
 * Debug harness that drives stageFlow from the keyboard. O prepares the stage and the characters,
 * P previews the stage, and L greets. Each step passes a callback that logs and then starts the
 * next step, so a preview runs on by itself through greeting, preparing gameplay with musicAsset
 * and StartGameplay with songName; L starts the same chain at the greeting. The O callbacks only
 * log and start nothing further.
 */
using System;
using PubObject.Animations;
using UnityEngine;
using UnityEngine.Timeline;

public class StageFlowGamePlay : MonoBehaviour
{
    /// <summary>
    /// Caps how many entries of characterPrefabs PrepareCharacterss passes to stageFlow.
    /// </summary>
    public int simulateCharacter = 6;
    public TranslationConfig translate = (TranslationConfig)1f;
    public BaseStageArea stagePrefabs;
    public EmoteCharacter[] characterPrefabs;
    public PrepareStageAsset stageAsset;
    public TimelineAsset musicAsset;
    public BaseStageFlow stageFlow;
    public string songName = "lol";
    public bool isGreeting = false;
    public void Init()
    {
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            // Stage and character preparation start in the same frame without waiting for each
            // other.
            PrepareStagess();
            PrepareCharacterss();
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            PreviewStage();
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            Greeting();
        }
    }
    public void PrepareStagess()
    {
        stageFlow.StagePrefab = stagePrefabs;
        stageFlow.PrepareAsset = stageAsset;
        stageFlow.PrepareStage(HandleStageReady);
    }
    private void HandleStageReady()
    {
        Debug.Log("PreviewStageFinish");
    }
    public void PrepareCharacterss()
    {
        // Takes the first min(prefab count, simulateCharacter) prefabs: with 8 prefabs and the
        // default 6, six are copied; with 4 prefabs, all four.
        EmoteCharacter[] characterList = new EmoteCharacter[
            Math.Min(characterPrefabs.Length, simulateCharacter)
        ];
        Array.Copy(characterPrefabs, characterList, characterList.Length);
        stageFlow.CharacterPrefabs = characterList;
        stageFlow.PrepareCharacter(HandleCharacterReady);
    }
    private void HandleCharacterReady()
    {
        Debug.Log("PreviewCharacteFinish");
    }
    public void PreviewStage()
    {
        stageFlow.DoPreviewStage(HandlePrevireStage, translate);
        // Logged right after the call, so its place relative to the callback's log depends on when
        // stageFlow invokes it.
        Debug.Log("PreviewStage");
    }
    private void HandlePrevireStage()
    {
        Debug.Log("Greeting");
        Greeting();
    }

    public void Greeting()
    {
        stageFlow.DoSayHi(isGreeting, HandleSayHi, translate);
    }
    private void HandleSayHi()
    {
        Debug.Log("GreetingFinish");
        PreparStartGameplay();
    }

    public void PreparStartGameplay()
    {
        stageFlow.PrepareStartGameplay(musicAsset, HandlePrepartartGameplay);
    }
    private void HandlePrepartartGameplay()
    {
        Debug.Log("PreparStartGameplayPreviewStageFinish");
        Dance();
    }

    public void Dance()
    {

        stageFlow.StartGameplay(songName);
        Debug.Log("Start Game!!!");

    }
}
