/*
 * Boots the developer tool scenes one at a time and drives them through UI commands and simulated
 * keys. The chart recorder test builds a silent WAV file, records two takes, merges them and
 * exports the result; the grid editor test saves a chart that the second grid editor then loads.
 * Files are read from and written under Application.dataPath, and exported charts are parsed back
 * with JSON.Load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The developers' tools, each started in its own scene.</summary>
public class ToolsTests : GameTest
{
    string Data(string _file) { return Path.Combine(Application.dataPath, _file); }

    PatternNote Chart(string _path) { return JSON.Load<PatternNote>(File.ReadAllText(_path)); }

    /// <summary>A take at 120 bpm: a dual tap, a tap, then LeftShift held over several beats.</summary>
    void RecordTake(float _lead)
    {
        // At 120 bpm one beat lasts 0.5 s, so holding LeftShift for 1.6 s spans a little over
        // three beats.
        Run("call inputBpm:InputField set_text 120", "call btnPlay:Button OnPointerClick");
        // _lead delays the first tap, so the two takes have notes at different times.
        Engine.Run(_lead);
        Command("key Space press");
        Engine.Run(0.6f);
        Command("key LeftShift press");
        Engine.Run(0.6f);
        Command("key LeftShift down");
        Engine.Run(1.6f);
        Command("key LeftShift up");
        Run("call btnStopSave:Button OnPointerClick");
    }

    [Fact]
    public void ChartRecorderRecordsMergesAndExportsAPlayableChart()
    {
        host.Boot("MainEdit");
        string song = Data("song.wav");
        // A 44-byte header with no samples. In the standard WAV layout, offset 28 holds the byte
        // rate and offset 40 holds the data size, so 128,000 bytes at 16,000 per second gives 8.0
        // seconds.
        byte[] header = new byte[44];
        BitConverter.GetBytes(16000).CopyTo(header, 28);
        BitConverter.GetBytes(16000 * 8).CopyTo(header, 40);
        File.WriteAllBytes(song, header);
        // The song's path is supplied on standard input, where the load button reads it.
        Console.SetIn(new StringReader(song + "\n"));
        Assert.Contains("txtTimeSong: 8.0", Run("call btnLoadAudioWav:Button OnPointerClick"));

        RecordTake(1.2f);
        // Takes are named by the wall clock's time of day, so the second is saved in a later second.
        System.Threading.Thread.Sleep(1000 - DateTime.Now.Millisecond);
        RecordTake(0.2f);
        Run("call sliderCompare:Slider set_value 0.5", "call btnMerge:Button OnPointerClick");
        Bank.MainEdit edit = UnityEngine.Object.FindObjectOfType<Bank.MainEdit>();
        // Two takes plus the merged file.
        Assert.Equal(3, edit.listItemFile.Count);
        PatternNote merged = edit.listItemFile[2].patternNote;
        // The merged beats must already be in ascending index order.
        Assert.Equal(merged.listBeatNotes.Select(b => b.indexBeat).OrderBy(i => i), merged.listBeatNotes.Select(b => b.indexBeat));
        Assert.Contains(merged.listBeatNotes, b => b.listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.holdLast);

        string shown = Run("call ItemFile#2 HandleClick", "call btnPlayTest:Button OnPointerClick");
        Assert.Contains("inputName [TEST : Merge", shown);
        // Run with no command returns the current screen; the play test is now showing its status.
        Assert.Contains("txtStatus: index", Run());
        Run("call btnStopSave:Button OnPointerClick", "call btnExportFile:Button OnPointerClick", "call btnExportFile:Button OnPointerClick");
        // Exporting twice still leaves exactly one file in TxtNotes, and its name contains no
        // colon.
        string exported = Directory.GetFiles(Data("TxtNotes")).Single();
        PatternNote chart = Chart(exported);
        Assert.DoesNotContain(":", Path.GetFileName(exported));
        Assert.All(chart.listBeatNotes, b => Assert.Equal(b.listDataNote[0].isDual ? 2 : 1, b.listDataNote.Count));
        // In each exported dual beat, the two lanes add up to 5.
        Assert.All(chart.listBeatNotes.Where(b => b.listDataNote.Count == 2), b => Assert.Equal(5, b.listDataNote[0].laneNote + b.listDataNote[1].laneNote));
        Assert.Equal(120f, chart.bpmSong);
    }

    [Fact]
    public void GridEditorSavesAChartThatGridEditor2LoadsAndCounts()
    {
        host.Boot("BeatEditor");
        // CheckType 1 sets the type of the notes placed after it; the third saved beat comes out
        // as flickLeft.
        Run("call NoteSetting#12 OnClickThis", "call NoteSetting#3 OnClickThis", "call BeatEditor OnClickCheckType 1", "call NoteSetting#24 OnClickThis");
        Run("call NoteSetting#5 OnClickThis", "call NoteSetting#5 OnClickThis", "call BeatEditor Save");
        PatternNote chart = Chart(Data("Lanvodor_edit.json"));
        Assert.Equal(new[] { 2, 3, 4 }, chart.listBeatNotes.Select(b => b.indexBeat));
        Assert.Equal(4, chart.rateBeat);
        Assert.Equal(PatternNote.DataNote.ETypeNote.flickLeft, chart.listBeatNotes[2].listDataNote[0].typeNote);

        // The second editor loads the file just saved and shows note counts per list.
        host.Boot("BeatEditor2");
        string shown = Run("call BeatEditor2 Load");
        Assert.Contains("amountNoteList0: 3", shown);
        Assert.Contains("amountNoteList7: 1", shown);
    }

    [Fact]
    public void SoundTestPlaysStopsAndRegistersSoundsAndTheFpsIsShown()
    {
        host.Boot("TestSoundScript");
        Func<string, bool> playing = id => UnityEngine.Object.FindObjectsOfType<SoundPlayScript>().Any(s => s.idSoundPlay == id && s.audioSource.isPlaying);
        // P starts sound S1 and O stops it; A followed by S gets H1 playing.
        Command("key P press");
        Assert.True(playing("S1"));
        Command("key O press");
        Assert.False(playing("S1"));
        Command("key A press");
        Command("key S press");
        Assert.True(playing("H1"));
        // The FPS text appears on screen alongside the sound test.
        Assert.Contains("txtFps: ", Run());
    }
}
