using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

/// <summary>The developers' demo play and stage tests, each started in its own scene.</summary>
public class DevSceneTests : GameTest
{
    /// <summary>Whether the line was logged since the scene was booted.</summary>
    static bool Logged(string _line, int _from) { return Debug.Lines.Skip(_from).Contains(_line); }

    static int In(string _state) { return Object.FindObjectsOfType<EmoteCharacter>().Count(m => m.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(_state)); }

    [Fact]
    public void DemoPlayPlaysItsChartWithTheTestValues()
    {
        host.Boot("TestGamePlay");
        GamePlayScore score = Object.FindObjectOfType<GamePlayScore>();
        Engine.Run(1);
        Assert.Equal((40f, 500f), (Object.FindObjectOfType<TestScript>().speedNote, score.maxHpPlayer));
        // The crowd cheers one second into the stage show, before the song starts.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<SoundPlayScript>().Any(s => s.idSoundPlay == "cheering" && s.audioSource.isPlaying), 5));
        Assert.DoesNotContain(Object.FindObjectsOfType<SoundPlayScript>(), s => s.idSoundPlay == "start");
        // Untouched, every note is missed: a tap costs damage level 1's 30 HP.
        Assert.True(Engine.RunUntil(() => score.scoreAllGamePlay.miss == 1, 12));
        Assert.Equal(470, score.hpCurrentPlayer);
        Assert.True(Engine.RunUntil(() => host.Show().Contains("ComplateShowUI: Live complete"), 15));
        Assert.Contains("totalMissText: TotalMiss : 8", host.Show());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StageTestsLoadTheStageAndMembersAndPlayTheTimelines()
    {
        host.Boot("TestStage");
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("stage_hall(Clone)"));
        Assert.Equal(5, In("Look"));
        Engine.Run(4);
        Assert.Equal((1, 4), (In("Dance"), In("Dance02")));
        Engine.Run(5);
        Assert.True(Object.FindObjectOfType<TestStage>().audioSource.isPlaying);

        int from = Debug.Lines.Count;
        host.Boot("StageTest");
        Command("key Q press");
        Command("key W press");
        Assert.True(Engine.RunUntil(() => Logged("Say hi done!", from), 12));
        Command("key R press");
        Command("key A press");
        Assert.Equal(PlayState.Playing, Object.FindObjectOfType<PlayableDirector>().state);
        Assert.Equal(5, In("dance_s1"));
        Assert.All(Object.FindObjectsOfType<EmoteCharacter>(), m => Assert.StartsWith("dance-", m.transform.parent.name));

        from = Debug.Lines.Count;
        host.Boot("StageFlowGamePlay");
        Command("key O press");
        Command("key P press");
        Assert.True(Engine.RunUntil(() => Logged("OnDonePlay >>> tl_s1", from), 25));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FpsDisplayDrawsItsText()
    {
        host.Boot("TestStage");
        // The frame time is smoothed towards the simulated frame's 1/60 s.
        Engine.Run(3);
        Assert.Contains("GUI.Label: 16.7 ms (60 fps)", host.Show());
    }
}
