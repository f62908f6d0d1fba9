/*
 * Builds the developers' tool scenes: the two beat editors and the sound test. Register turns each
 * Build method here into a scene keyed by the rest of its name, so BuildBeatEditor2 becomes the
 * scene "BeatEditor2". BeatClock gives an editor its beat source and an AudioSource whose clip has
 * the given length, and Cell makes the note template that the editors are handed. None of these
 * builders call Common, so they have no OrderPages or menus.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The developers' tool scenes, each named after its main class.</summary>
public static partial class SceneTable
{
    /// <summary>A beat clock playing a song of that length, its beats raised to the handler.</summary>
    static BaseShootBeats BeatClock(GameObject _owner, float _length, UnityAction<int> _onBeat, out AudioSource _audio)
    {
        BaseShootBeats beats = _owner.AddComponent<BaseShootBeats>();
        beats.OnBeat = new BaseShootBeats.EventOnBeats();
        beats.OnBeat.AddListener(_onBeat);
        // The AudioSource goes on the same object as the beat source and is handed back through
        // the out parameter.
        _audio = _owner.AddComponent<AudioSource>();
        // The clip's length sets how long the song lasts; both editors pass 30 seconds.
        _audio.clip = new AudioClip { name = "Lanvodor", length = _length };
        return beats;
    }

    /// <summary>A grid cell: a Text and a NoteSetting with its note and dual markers.</summary>
    static GameObject Cell()
    {
        NoteSetting cell = Engine.Prefab<NoteSetting>("cell");
        cell.gameObject.AddComponent<Text>();
        // Both markers start hidden, and each is found again below by the name it is given here.
        foreach (string marker in new[] { "image", "doubleImage" })
        {
            GameObject obj = new GameObject(marker, typeof(Image));
            obj.transform.SetParent(cell.transform, false);
            obj.SetActive(false);
        }
        // Find looks up the names used in the loop above, so renaming a marker there breaks these
        // lookups.
        cell.image = cell.transform.Find("image").gameObject;
        cell.doubleImage = cell.transform.Find("doubleImage").gameObject;
        return cell.gameObject;
    }

    static void BuildBeatEditor()
    {
        BeatEditor editor = new GameObject("BeatEditor").AddComponent<BeatEditor>();
        editor.baseShootBeats = BeatClock(editor.gameObject, 30f, editor.HandleOnBeatPosition, out editor.audioX);
        editor.prefreb = Cell();
        // Six lane objects named L0 to L5, made at the scene root because they are not parented to
        // anything.
        editor.laneList = Enumerable.Range(0, 6).Select(i => new GameObject("L" + i)).ToList();
        // Each list holds ten null slots, so its Count is ten before anything is put into it.
        editor.textList = Items<Text>(10);
        editor.timeTextList = Items<Text>(10);
        editor.noteSettingList = new System.Collections.Generic.List<NoteSetting>();
    }

    static void BuildBeatEditor2()
    {
        BeatEditor2 editor = new GameObject("BeatEditor2").AddComponent<BeatEditor2>();
        // This editor ignores beats, so the handler does nothing.
        editor.baseShootBeats = BeatClock(editor.gameObject, 30f, i => { }, out editor.audioX);
        editor.prefebBeat = Cell();
        editor.amountNoteList = Items<Text>(13);
        editor.listTxtLine = Items<Text>(6);
        // Six colours, as many as the listTxtLine entries above.
        editor.listColor = new System.Collections.Generic.List<Color> { Color.white, Color.green, Color.blue, Color.yellow, Color.red, Color.magenta };
    }

    /// <summary>The sound test with the scene's sounds, and the FPS display writing to its text.</summary>
    static void BuildTestSoundScript()
    {
        // This builder sets the canvas itself because it skips Common, and Add parents every new
        // object to that canvas.
        canvas = new GameObject("Canvas", typeof(Canvas));
        SoundControlScript sound = Add<SoundControlScript>("SoundControlScript");
        sound.listsIdSound = soundIds.ToList();
        sound.listsAudioClips = soundIds.Select(id => new AudioClip { name = id, length = 1f }).ToList();
        Add<TestSoundScript>("TestSoundScript").listSound = new System.Collections.Generic.List<AudioClip> { new AudioClip { name = "hi", length = 1f } };
        FPSDisplay fps = Add<FPSDisplay>("FPSDisplay");
        // The text is a child of the FPS object, and the listener below writes each framerate
        // string into it.
        Text text = Add<Text>("txtFps", fps.transform);
        fps.onFramerateUpdate = new FPSDisplay.UpdateFrameRate();
        fps.onFramerateUpdate.AddListener(value => text.text = value);
    }
}
