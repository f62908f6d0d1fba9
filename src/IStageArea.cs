/*
 * Defines the stage scene contract and the pair of timelines it uses before gameplay. IStageArea
 * extends the ready and before-destroy lifecycle and exposes the stage camera animator, character
 * setup by stand, preparation and playback of the preview, greeting and music, and lookups for
 * camera targets, virtual cameras and keyed custom objects.
 */
using System;
using Cinemachine;
using PubObject.Events;
using StageTimeline;
using UnityEngine;
using UnityEngine.Timeline;
[Serializable]
public struct PrepareStageAsset
{
    public TimelineAsset preview;
    public TimelineAsset sayHi;
}
/// <summary>
/// 實際場景內元件，管理 observer 註冊，<br/>
/// 及提供參照注入抽象化的參照和功能，做到流程控制的解依存
/// </summary>
public interface IStageArea:IControlLifecycle
{
    Animator StageCamera { get; set; }
    PrepareStageAsset StageAsset { get; set; }
    /// <summary>
    /// 初始化角色
    /// </summary>
    /// <param name="characters">呼叫時要初始化的角色,順序一定要是 [左,中,右],沒有值的角色要用 null 補上</param>
    void SetCharacters(params EmoteCharacter[] characters);
    void ClearStands();
    void PrepareHi();
    void PrepareGameplay(TimelineAsset timelineAsset);
    void PlayPreviewStage(float speed, Action onDone);

    void PlaySayHi(bool useSpecial, Action onDone);

    void PlayMusic(string musicName, Action onDone = null);
    /// <summary>
    /// Takes an ordered list of preferred character tracks plus one fallback track and returns a
    /// single Transform.
    /// </summary>
    Transform GetTrackPartOf(CharacterTrack[] priorityTrack, CharacterTrack fallback);
    CinemachineVirtualCamera[] GetVirtualCamera(params int[] index);
    Transform GetCustomTrackObject(string key);
}
