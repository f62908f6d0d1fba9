using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.UI;
using EPage = OrderPages.EPage;

/// <summary>The developers' demo play and stage tests, each scene named after its main class. Their
/// prefabs and timelines are the content server's bundle assets, referenced as the scenes do.</summary>
public static partial class SceneTable
{
    /// <summary>The members the stage tests put on stage, by their names in model_character.</summary>
    static readonly string[] testMembers = { "nara_stage", "rin_stage", "koa_stage", "lumi_stage", "sui_stage" };

    static T Bundled<T>(string _folder, string _bundle, string _asset) where T : Object
    {
        return AssetBundle.LoadFromFile(Path.Combine(Host.RepoRoot, "content", _folder, "androidAsset", _bundle)).LoadAsset<T>(_asset);
    }

    static GameObject[] TestMembers()
    {
        return testMembers.Select(m => Bundled<GameObject>("assetModelCharacter", "model_character", m)).ToArray();
    }

    static Transform[] Points(string _name, int _count)
    {
        return Enumerable.Range(0, _count).Select(i => Point(_name + i, canvas.transform, new Vector3(i, 0, 0))).ToArray();
    }

    /// <summary>The demo play: the play GamePlay builds, with TestGamePlay in MainGameplay's place
    /// playing the first song's easy chart from its TextAsset with the test values; the particle
    /// tests and the screen capture sit beside it.</summary>
    static void BuildTestGamePlay()
    {
        BuildGamePlay();
        PagesGamePlay_Preview();
        orderPages.pageStart = EPage.PageGamePlay;
        // TestGamePlay takes MainGameplay's place and view; MainGameplay stays, idle, for TestUIGamePlay.
        MainGameplay main = canvas.GetComponentInChildren<MainGameplay>();
        TestGamePlay demo = Add<TestGamePlay>("TestGamePlay");
        orderPages.listPage.Single(p => p.page == EPage.PageGamePlay).scriptObj = demo;
        demo.uiBase = main.uiBase;
        demo.uiBase.transform.SetParent(demo.transform, false);
        main.gameObject.SetActive(false);
        demo.btnStartGame = main.btnStartGame;
        demo.testScript = main.testScript;
        demo.gamePlayScore = main.gamePlayScore;
        demo.randomNoteSript = main.randomNoteSript;
        demo.stageAll = main.stageAll;
        demo.dataTest = new TestGamePlay.DataTest
        {
            speedLevel = 1, damageLevel = 1, hpTest = 500, baseScore = 100, redBonus = 10, blueBonus = 10, greenBonus = 10,
            music = Bundled<AudioClip>("assetAudioSong", "song_s1", "song_s1"),
            txtAssetNote = new TextAsset(File.ReadAllText(Path.Combine(Host.RepoRoot, "content", "jsonSongLevel", "sl1_0"))),
        };
        demo.dataAchievementSong = new DataStruct.DataAchievementSong { scoreC = 1000, scoreB = 2000, scoreA = 3000, scoreS = 4000 };
        TestUIGamePlay view = Add<TestUIGamePlay>("TestUIGamePlay");
        view.uiPageGamePlay = (UIPageGamePlay)demo.uiBase;
        view.mainGamePlay = main;

        TestParticle particles = Add<TestParticle>("TestParticle");
        particles.listTransforms = Points("par", 1).ToList();
        particles.listTransformsBtn = Points("btn", 6).ToList();
        TestScriptPlayPar festival = Add<TestScriptPlayPar>("TestScriptPlayPar");
        festival.listTransforms = particles.listTransforms;
        festival.listTransformsBtn = particles.listTransformsBtn;
        Add<LanvodorCaptureScreen>("LanvodorCaptureScreen");
    }

    /// <summary>TestStage with its LoadPlayStage: the hall and the members, their stands and the
    /// camera's three places, the song; and the FPS display drawing on the screen.</summary>
    static void BuildTestStage()
    {
        canvas = new GameObject("Canvas", typeof(Canvas));
        Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
        LoadPlayStage load = Add<LoadPlayStage>("LoadPlayStage");
        load.stage = Bundled<GameObject>("assetModelStage", "stage_hall", "stage_hall");
        load.modelBundleList = TestMembers().ToList();
        load.prePosList = Points("pre", testMembers.Length).ToList();
        load.posList = Points("pos", testMembers.Length).ToList();
        load.camPositions = Points("cam", 3).ToList();
        load.characterGroup = new GameObject("Characters").transform;
        load.cutOut = Add<Image>("cutOut");
        TestStage test = Add<TestStage>("TestStage");
        test.loadPlay = load;
        test.audioSource = test.gameObject.AddComponent<AudioSource>();
        test.audioSource.clip = Bundled<AudioClip>("assetAudioSong", "song_s1", "song_s1");
        new GameObject("FPSDisplay").AddComponent<Bank.FPSDisplay>();
    }

    /// <summary>A stage flow, the hall, the members, the preview and greeting timelines and the
    /// first song's dance, as StageTest and StageFlowGamePlay hold them.</summary>
    static BaseStageFlow StageFlowScene(out BaseStageArea _stage, out EmoteCharacter[] _members, out PrepareStageAsset _asset, out TimelineAsset _music)
    {
        canvas = new GameObject("Canvas", typeof(Canvas));
        Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
        SoundControlScript sound = Add<SoundControlScript>("SoundControlScript");
        sound.listsIdSound = soundIds.ToList();
        sound.listsAudioClips = soundIds.Select(id => new AudioClip { name = id, length = 1f }).ToList();
        _stage = Bundled<GameObject>("assetModelStage", "stage_hall", "stage_hall").GetComponent<BaseStageArea>();
        _members = TestMembers().Select(m => m.GetComponent<EmoteCharacter>()).ToArray();
        _asset = new PrepareStageAsset
        {
            preview = Show("tl_preview", 4, Shot(0, 2, "CM vcam1"), Shot(2, 2, "CM vcam2")),
            sayHi = Bundled<TimelineAsset>("assetTimeline", "tl_greeting", "tl_greeting"),
        };
        _music = Bundled<TimelineAsset>("assetTimeline", "tl_s1", "tl_s1");
        return Add<BaseStageFlow>("StageFlow");
    }

    /// <summary>StageTest: its keys prepare the stage and members (Q), preview and greet (W), get
    /// ready (R) and dance (A); the loader's names are the content's.</summary>
    static void BuildStageTest()
    {
        BaseStageFlow flow = StageFlowScene(out BaseStageArea stage, out EmoteCharacter[] members, out PrepareStageAsset asset, out TimelineAsset music);
        StageTest test = Add<StageTest>("StageTest");
        test.stageFlow = flow;
        test.stagePrefabs = stage;
        test.characterPrefabs = members.ToList();
        test.stageAsset = asset;
        test.musicAsset = music;
        test.listNameLoadModel = testMembers.ToList();
        test.songName = "dance_s1";
    }

    /// <summary>StageFlowGamePlay: O prepares the stage and members, P runs preview, greeting and dance.</summary>
    static void BuildStageFlowGamePlay()
    {
        BaseStageFlow flow = StageFlowScene(out BaseStageArea stage, out EmoteCharacter[] members, out PrepareStageAsset asset, out TimelineAsset music);
        StageFlowGamePlay test = Add<StageFlowGamePlay>("StageFlowGamePlay");
        test.stageFlow = flow;
        test.stagePrefabs = stage;
        test.characterPrefabs = members;
        test.stageAsset = asset;
        test.musicAsset = music;
        test.songName = "dance_s1";
    }
}
