using UnityEngine;

public static partial class SceneTable
{
    /// <summary>The chart recorder: the editor with its beat clock; its buttons are wired by the code.</summary>
    static void BuildMainEdit()
    {
        Bank.MainEdit edit = new GameObject("MainEdit").AddComponent<Bank.MainEdit>();
        edit.baseShootBeats = edit.gameObject.AddComponent<BaseShootBeats>();
        edit.baseShootBeats.OnBeat = new BaseShootBeats.EventOnBeats();
        edit.baseShootBeats.OnBeat.AddListener(edit.HandleBeats);
        edit.baseShootBeats.OnEndSong = new UnityEngine.Events.UnityEvent();
        edit.baseShootBeats.OnEndSong.AddListener(edit.HandleEndSong);
        edit.audioMusic = edit.gameObject.AddComponent<AudioSource>();
    }
}
