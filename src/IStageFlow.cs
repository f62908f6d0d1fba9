/*
 * Contract for running a stage from setup to gameplay: it holds the stage and character prefabs
 * and preparation timelines, prepares the stage and characters with ready callbacks, plays the
 * preview and greeting, and starts gameplay for a song.
 */
using PubObject.Animations;
using System;
using UnityEngine;
using UnityEngine.Timeline;
public interface IStageFlow
{
    Animator StageCamera { get; }
    BaseStageArea StagePrefab { get; set; }
    EmoteCharacter[] CharacterPrefabs { get; set; }
    PrepareStageAsset PrepareAsset { get; set; }
    void PrepareStage(Action onReady);
    void PrepareCharacter(Action onReady);
    /// <summary>
    /// 進場前特效演出
    /// </summary>
    void DoPreviewStage(Action onDone);
    /// <summary>
    /// Same as the overload above, with a TranslationConfig supplied by the caller.
    /// </summary>
    void DoPreviewStage(Action onDone, TranslationConfig config);
    /// <summary>
    /// 進場後打招呼
    /// </summary>
    void DoSayHi(bool useSpecial, Action onDone);
    /// <summary>
    /// Same as the overload above, with a TranslationConfig supplied by the caller.
    /// </summary>
    void DoSayHi(bool useSpecial, Action onDone, TranslationConfig config);
    void PrepareStartGameplay(TimelineAsset musicAsset, Action onReady);
    void StartGameplay(string songName);
}
