/*
 * Tests drive the stage show as the game runs it. StageTests fills ClientData with what song,
 * level and team selection would hand on, moves to PagePreviewStage in the GamePlay scene, and
 * then follows the preview, say-hi and dance timelines in turn by the name of the playing
 * director's asset, checking cameras, lights, members and crowd at each stage. StageRuleTests
 * build small scenes by hand; xUnit makes a new instance for each test, so its constructor resets
 * the Engine before every test. They check TimelineWorker bindings, a light clip's blend and
 * reset, pool reuse and limits, and a zero-length fade.
 */
using System.Collections.Generic;
using Bank;
using Character.Animate;
using Cinemachine;
using ObjectPools;
using StageTimeline;
using StageTimeline.Character;
using StageTimeline.Light;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;

/// <summary>The stage show run from PagePreviewStage: stage, members, preview, say-hi and dance.</summary>
public class StageTests : GameTest
{
    /// <summary>
    /// Gives the asset name of the first director found only while that director is playing, and an
    /// empty name otherwise, so RunUntil can wait for a named timeline to start.
    /// </summary>
    static string Playing()
    {
        PlayableDirector director = Object.FindObjectOfType<PlayableDirector>();
        return director != null && director.state == PlayState.Playing ? director.playableAsset.name : "";
    }

    [Fact]
    public void PreviewSayHiAndDancePlayOneAfterAnotherOnTheStage()
    {
        ToLobby();
        // What the song, level and team selection hand on to GamePlay: song s1 at level 0, 3D, a dub.
        DataAPI.DataListSongPlay songs = null;
        // The requests answer through callbacks, and the test reads these locals straight after
        // the calls, so each callback must already have run by then.
        ConnectAPI.RequestAPIParam<DataAPI.DataListSongPlay, DataAPI.DR_DataListSongPlay>("test_song_plays/API_DataList_SongPlay", new DataAPI.DR_DataListSongPlay { idAlbumPlay = "al1" }, d => songs = d);
        DataAPI.PlayerDataListTeam teams = null;
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListTeam>("test_player_teams/API_Player_DataList_Team", "p1", d => teams = d);
        bool? dub = null;
        ConnectAPI.RequestAPIAction("test_players/API_Action_Change_Dub", "p1", new DataAPI.DataActionChangeDub { idDub = "dub_chp" }, ok => dub = ok);
        // Fails both when the callback never ran, which leaves null, and when the server refused
        // the dub change.
        Assert.True(dub);
        ClientData.SetData("songPlay", songs.listData[0]);
        ClientData.SetData("songLevel", songs.listData[0].listSongLevel[0]);
        ClientData.SetData("mode", "dance");
        ClientData.SetData("is3D", true);
        ClientData.SetData(teams.listData[0]);
        // Every value is stored before the move, as the selection pages would have done.
        ControlPages.Goto(OrderPages.EPage.PagePreviewStage, OrderPages.EScene.GamePlay);

        Assert.True(Engine.RunUntil(() => Playing() == "tl_preview", 10));
        CinemachineBrain brain = Object.FindObjectOfType<CinemachineBrain>();
        // One more frame passes before the stage and the camera are read.
        Engine.Step();
        Assert.Equal("stage_hall(Clone)", Object.FindObjectOfType<BaseStageArea>().name);
        Assert.Equal("CM vcam1", brain.ActiveVirtualCamera.name);
        // The preview's dark clip puts out the screen's glow, on the side screen sharing its material too.
        Assert.Equal(Color.clear, GameObject.Find("Screen Side").GetComponent<MeshRenderer>().sharedMaterial.GetColor("_EmissionColor"));
        Engine.Run(2.5f);
        Assert.Equal("CM vcam2", brain.ActiveVirtualCamera.name);
        // The moving light circles the stage, aimed at it.
        Transform spot = GameObject.Find("Moving Light").transform, stage = spot.parent;
        // An x below -1 shows the light has moved off the centre line, and an angle under one
        // degree shows it points at its parent, the stage.
        Assert.True(spot.localPosition.x < -1 && Vector3.Angle(spot.forward, stage.position - spot.position) < 1);

        Assert.True(Engine.RunUntil(() => Playing() == "tl_sayhi", 3));
        Engine.Step();
        EmoteCharacter member = Object.FindObjectOfType<EmoteCharacter>();
        Assert.Equal("hi-1", member.transform.parent.name);
        Assert.Equal(MouthAnimateKey.Smile, member.CurrentMouthKey);
        Assert.Equal(2, member.GetComponentsInChildren<ShadowProjector>().Length);
        // A pooled shadow plane per foot (this host has no GPU instancing).
        Assert.Equal(2 * Object.FindObjectsOfType<EmoteCharacter>().Length, Object.FindObjectsOfType<ShadowPlane>().Length);
        Assert.Equal("CM vcam3", brain.ActiveVirtualCamera.name);

        // This waits only until tl_s1 is loaded. After StartGameplay, Playing() checks that it is
        // also running.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<PlayableDirector>().playableAsset?.name == "tl_s1", 6));
        Assert.Equal("dance-1", member.transform.parent.name);
        // The gameplay page starts the dance when its song starts.
        Run("call PagePreviewStage StartGameplay");
        Assert.Equal("tl_s1", Playing());
        // The crowd, spawned from its pool for the song, plays and faces the camera.
        Engine.Step();
        AudienceBlub[] crowd = Object.FindObjectsOfType<AudienceBlub>();
        Assert.NotEmpty(crowd);
        Assert.All(crowd, b => Assert.True(b.particle.isPlaying && Vector3.Angle(b.transform.forward, Camera.main.transform.position - b.transform.position) < 1));
        // The log line is the director's own end of the song, which must come before the page
        // stops the timeline.
        Assert.True(Engine.RunUntil(() => Debug.Lines.Contains("OnDonePlay >>> tl_s1"), 12));
        // The gameplay page stops the timeline at the song's end, after the director has ended it.
        Run("call PagePreviewStage StopTimeline");
        Assert.Empty(Engine.Errors);
    }
}

/// <summary>The rules the show rests on: bindings, light clips, pools and fades.</summary>
public class StageRuleTests
{
    /// <summary>
    /// Each test starts from a fresh engine, so objects from one test never reach the next.
    /// </summary>
    public StageRuleTests() { Engine.Reset(); }

    class PlainTrack : TrackAsset { }

    /// <summary>
    /// A minimal pool source. InstanceId comes from the prefab, so sources that share a prefab
    /// share an id.
    /// </summary>
    class Source : IPoolPrefab
    {
        public PoolableObject prefab;
        public int StoreLimit { get; set; } = -1;
        public int InstanceId => prefab.GetInstanceID();
        public PoolableObject GetPrefab() { return prefab; }
    }

    /// <summary>
    /// Every clip lasts one second. Clips placed at 0 and 2 leave an empty gap from 1 to 2.
    /// </summary>
    static TimelineClip Clip<T>(TrackAsset _track, double _start) where T : PlayableAsset
    {
        TimelineClip clip = _track.CreateClip<T>();
        clip.start = _start;
        clip.duration = 1;
        return clip;
    }

    [Fact]
    public void WorkerHandsEachBindingToItsListeners()
    {
        GameObject stage = new GameObject("stage");
        TimelineWorker worker = stage.AddComponent<TimelineWorker>();
        BaseStageLightControl lights = stage.AddComponent<BaseStageLightControl>();
        BaseStageCharacterAnimator mouths = stage.AddComponent<BaseStageCharacterAnimator>();
        TimelineAsset timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        TrackAsset lightTrack = timeline.CreateTrack<StageLightTrack>("Light");
        TrackAsset mouthTrack = timeline.CreateTrack<CharacterAnimateTrack>("Mouth");
        TrackAsset plain = timeline.CreateTrack<PlainTrack>("Plain");

        // Assigning the asset is the only step taken. The asserts below show that the worker binds
        // each track to the matching listener itself.
        worker.playableAsset = timeline;

        Assert.Same(timeline, worker.Director.playableAsset);
        Assert.Same(lights, worker.Director.GetGenericBinding(lightTrack));
        Assert.Same(mouths, worker.Director.GetGenericBinding(mouthTrack));
        // A track type that no component listens for stays unbound.
        Assert.Null(worker.Director.GetGenericBinding(plain));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LightClipBlendsAndResets()
    {
        GameObject stage = new GameObject("stage");
        TimelineWorker worker = stage.AddComponent<TimelineWorker>();
        BaseStageLightControl lights = stage.AddComponent<BaseStageLightControl>();
        LightVolumeControl front = new GameObject("front").AddComponent<LightVolumeControl>();
        front.targetLight = front.gameObject.AddComponent<Light>();
        CharacterLightControl members = new GameObject("members").AddComponent<CharacterLightControl>();
        EmoteCharacter member = new GameObject("member").AddComponent<EmoteCharacter>();
        members.OnCharacterSet(new[] { member });
        lights.environments = new[] { new LightGroup { groupName = "front", shots = new BaseLightShotControl[] { front, members }, animates = new BaseLightAnimateControl[0] } };
        lights.events.doResetLight.AddListener(members.ResetLight);
        TimelineAsset timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        TrackAsset track = timeline.CreateTrack<StageLightTrack>("Light");
        // The dark clip fades over its whole second, from 0 to 1. The reset clip follows at 2.
        StageLightClip dark = (StageLightClip)Clip<StageLightClip>(track, 0).asset;
        dark.mode = StageLightMode.Dark;
        dark.translateDuration = 1;
        ((BaseLightAnimateClip)Clip<BaseLightAnimateClip>(track, 2).asset).playState = PlayStateEvent.Reset;
        worker.playableAsset = timeline;
        worker.Director.Play();

        // At 0.5 s the fade is halfway, so both values lie between their start and their dark
        // targets.
        Engine.Run(0.5f);
        Assert.InRange(front.Intensity, 0.3f, 0.9f);
        Assert.InRange(member.LightRatio, 0.6f, 0.95f);
        // At 1.5 s the clip has ended, and the dark values of 0.2 and 0.5 hold through the gap.
        Engine.Run(1f);
        Assert.Equal(0.2f, front.Intensity, 3);
        Assert.Equal(0.5f, member.LightRatio, 3);
        // At 2.5 s the reset clip has fired doResetLight, which reaches only the member light. The
        // front light keeps its dark value.
        Engine.Run(1f);
        Assert.Equal(1f, member.LightRatio);
        Assert.Equal(0.2f, front.Intensity, 3);
    }

    [Fact]
    public void PoolRecyclesAndHandsBackObjects()
    {
        Source source = new Source { prefab = new GameObject("blob").AddComponent<PoolableObject>() };
        PoolableObject first = PoolContainers.Get<PoolableObject>(source);
        Assert.True(PoolContainers.HasPrefabOf(source.prefab));
        first.FinishObject();
        Assert.False(first.gameObject.activeSelf);
        Assert.Same(first, PoolContainers.Get<PoolableObject>(source));
        Assert.True(first.gameObject.activeSelf);

        List<PoolableObject> used = null;
        // Asking for 3 and then for 1 leaves one object in use. The other two go back to the pool,
        // which gives the count of 2.
        PoolContainers.RecycleOrGet(ref used, source, 3, (i, o) => { });
        PoolContainers.RecycleOrGet(ref used, source, 1, (i, o) => { });
        Assert.Single(used);
        Assert.Equal(2, PoolContainers.PoolCountOf(source));
        // Setting the limit to -1 is accepted and keeps the pooled objects.
        Assert.True(PoolContainers.SetLimitOf(source, -1));   // unlimited keeps them
        Assert.Equal(2, PoolContainers.PoolCountOf(source));
        // A request for zero objects gives an empty result.
        Assert.Empty(PoolContainers.Gets<PoolableObject>(source, 0));

        // An object the pool did not make is not kept: it goes whole.
        PoolableObject stranger = new GameObject("stranger").AddComponent<PoolableObject>();
        stranger.FinishObject();
        Engine.Step();
        // Unity's == treats a destroyed object as null. The destroy lands on the next step.
        Assert.True(stranger.gameObject == null);
    }

    [Fact]
    public void FadeOfLengthZeroAppliesItsEndValue()
    {
        LightVolumeControl front = new GameObject("front").AddComponent<LightVolumeControl>();
        front.targetLight = front.gameObject.AddComponent<Light>();
        front.OnSetColor(Color.red, 0);
        Engine.Run(0.1f);
        // Starting from the light's white, the expected colour after 0.1 s is a fifth of the way
        // to red.
        Assert.Equal(Color.Lerp(Color.white, Color.red, 0.2f), front.targetLight.color);
    }
}
