/*
 * Builds the GamePlay scene. A "Play" object under the canvas holds the song runner, beat clock,
 * note spawner, judge, passive-skill check, particle player and lane-mask controller. Six lanes
 * are laid out one unit apart. Each lane has a spawn point at z = NoteTravel, a hit point at z = 0
 * and an end line at z = -1. The components then receive references to one another, and the beat
 * clock's beat and end events drive the song runner. The PageGamePlay callback adds the score
 * display, six lane buttons, result labels and the two pause controls, and shares the same song,
 * judge and particle objects with them. Point and Label are small helpers for empty markers and
 * hidden texts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

public static partial class SceneTable
{
    /// <summary>Notes spawn this far from the hit line (z), so at speed 30, 40 or 50 they take 2,
    /// 1.5 or 1.2 s to reach it.</summary>
    const float NoteTravel = 60f;

    /// <summary>The play: MainGameplay with its song runner (TestScript), beat clock, note spawner,
    /// judge, score and the six lanes. PagePreviewStage is added by PagesGamePlay_Preview.</summary>
    static void BuildGamePlay()
    {
        Common(EScene.GamePlay, EPage.PagePreviewStage);
        Menu();
        GameObject play = new GameObject("Play");
        // worldPositionStays is false, so Play keeps local default values under the canvas.
        play.transform.SetParent(canvas.transform, false);
        TestScript song = Add<TestScript>("TestScript", play.transform);
        BaseShootBeats beats = Add<BaseShootBeats>("BaseShootBeats", play.transform);
        RandomNotes spawner = Add<RandomNotes>("RandomNotes", play.transform);
        CheckScore judge = Add<CheckScore>("CheckScore", play.transform);
        CheckSkillPassive skills = Add<CheckSkillPassive>("CheckSkillPassive", play.transform);
        PlayParGamePlay particles = Add<PlayParGamePlay>("PlayParGamePlay", play.transform);
        SetMaskBtn masks = Add<SetMaskBtn>("SetMaskBtn", play.transform);

        // The six lanes: spawn points, hit points (PointNoteA) and end lines.
        List<Transform> spawns = new List<Transform>(), ends = new List<Transform>();
        List<PointNoteA> points = new List<PointNoteA>();
        for (int i = 0; i < 6; i++)
        {
            // Lane x is i - 2.5. For example, lane 0 is at -2.5, lane 3 at 0.5 and lane 5 at 2.5,
            // so the six lanes are centred on 0.
            spawns.Add(Point("LaneSpawn" + i, play.transform, new Vector3(i - 2.5f, 0, NoteTravel)));
            PointNoteA point = Add<PointNoteA>("PointNote" + i, play.transform);
            point.lane = i;
            // This sets a world position after parenting, so the hit point sits on z = 0 whatever
            // Play's transform is.
            point.transform.position = new Vector3(i - 2.5f, 0, 0);
            points.Add(point);
            // The end line sits one unit past the hit point, at z = -1.
            ends.Add(Point("EndLine" + i, play.transform, new Vector3(i - 2.5f, 0, -1)));
            LineNote line = Add<LineNote>("LineNote" + i, play.transform);
            // Each LineNote runs from its lane's spawn point to that lane's hit point.
            line.posStart = spawns[i].gameObject;
            line.posEnd = point.gameObject;
            masks.listLineNote.Add(line);
        }

        beats.OnBeat.AddListener(song.HandleBeats);
        beats.OnEndSong.AddListener(song.HandleEndSong);
        song.baseShootBeats = beats;
        song.spawnNote = spawner;
        song.checkScore = judge;
        // The song runner is given only lane 0's spawn point and hit point. The spawner receives
        // all six of each below.
        song.spawnPoint = spawns[0];
        song.pointNoteCheck = points[0].transform;
        song.listLanes = Items<GameObject>(6);
        spawner.listPointLanes = spawns;
        spawner.listpointNote = points;
        spawner.checkScoreNote = judge;
        spawner.testScript = song;
        spawner.notes = Engine.Prefab<MovetoPointA>("Note");
        // The note template has fifteen sprites.
        spawner.notes.listSpritImage = Items<Sprite>(15);
        spawner.noteHold = Engine.Prefab<HoldNoteLine>("NoteHold");
        spawner.lineDualNote = Engine.Prefab<LineDualNote>("LineDualNote");

        judge.checkSkillPassive = skills;
        judge.listEndLine = ends;
        judge.listLanePoint = points;
        // The judge's particleManager is the SetMaskBtn object, which also holds the six LineNotes
        // and hit points.
        judge.particleManager = masks;
        masks.listPointNote = points;
        masks.PlayParticleBtn = particles;
        particles.listTransforms = Items<Transform>(1);
        // Particle anchors: one general anchor, and six per lane for the button, lane pass, lane
        // light and button effects.
        particles.listTransformsBtn = Items<Transform>(6);
        particles.listTranformsLanePass = Items<Transform>(6);
        particles.listsTranformsLightLane = Items<Transform>(6);
        particles.listBtnParNa = Items<Transform>(6);

        Page<MainGameplay, UIPageGamePlay>(EPage.PageGamePlay, (p, ui) =>
        {
            GamePlayScore score = Add<GamePlayScore>("GamePlayScore", ui.transform);
            score.uiPageGamePlay = ui;
            score.checkSkillPassive = skills;
            score.testScript = song;
            foreach (string text in new[] { "totalFantasticText", "totalPerfectText", "totalGreatText", "totalGoodText", "totalMissText" })
                typeof(GamePlayScore).GetField(text).SetValue(score, Add<Text>(text, ui.transform));
            // The score object is created inside the page callback, so the song and skill objects
            // only receive it here.
            song.gamePlayScore = score;
            skills.uiPageGamePlay = ui;
            skills.gamePlayScore = score;
            judge.uipageGamePlay = ui;

            // The lane buttons: their presses reach UIGamePlay, which forwards them to the controller.
            ControllerbtnCanvas lanes = ui.controllerBtn = Add<ControllerbtnCanvas>("ControllerbtnCanvas", ui.transform);
            // UIGamePlay is a child of the lane controller and relays presses to it through
            // controllerBtn.
            UIGamePlay input = Add<UIGamePlay>("UIGamePlay", lanes.transform);
            input.controllerBtn = lanes;
            lanes.checkScore = judge;
            lanes.particleMamager = masks;
            lanes.playPar = particles;
            lanes.testScript = song;
            lanes.listBtnNote = new List<BtnNote>();
            lanes.listScoreLane = new List<ScoreLane>();
            for (int i = 0; i < 6; i++)
            {
                BtnNote button = Add<BtnNote>("BtnNote" + i, lanes.transform);
                button.listEnchant = Items<Texture2D>(6);
                button.listBgEnchant = Items<Texture2D>(3);
                button.listIconSkills = Items<Texture2D>(11);
                lanes.listBtnNote.Add(button);
                // Each lane button has a ScoreLane child with the same lane index, added to
                // listScoreLane in the same order as listBtnNote.
                ScoreLane lane = Add<ScoreLane>("ScoreLane" + i, button.transform);
                lane.laneBtn = i;
                lanes.listScoreLane.Add(lane);
                button.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
                AreaBtnCheck area = button.gameObject.AddComponent<AreaBtnCheck>();
                // The AreaBtnCheck stores its lane index, and its down and up triggers go to
                // UIGamePlay's SendHandleDown and SebdHandleExit.
                area.indexLane = i;
                area.OnEventTriggerDown.AddListener(input.SendHandleDown);
                area.OnEventTriggerUp.AddListener(input.SebdHandleExit);
            }

            ui.gamePlayScore = score;
            ui.testScript = song;
            ui.testPlayParticle = particles;
            ui.showImageScore = Add<ShowImageScore>("ShowImageScore", ui.transform);
            ui.showImageScore.uiGamePlay = ui;
            ui.showImageScore.listImageScore = Items<Sprite>(5);
            ui.showImageScore.ListNumberFantastic = Items<Sprite>(11);
            ui.showImageScore.ListNumberPERFECT = Items<Sprite>(11);
            ui.showImageScore.ListNumber = Items<Sprite>(11);
            // Four score entries, each starting at zero, alongside the four rank objects.
            ui.listScores = new List<float> { 0, 0, 0, 0 };
            ui.listRankScore = Items<GameObject>(4);
            ui.listFestival = Items<Image>(8);
            ui.listsBtn = Items<GameObject>(6);
            ui.listIconCenterSkill = Items<Texture2D>(11);
            // The three result labels start hidden through Label.
            ui.failShowUI = Label(ui.transform, "failShowUI", "Live failed");
            ui.ComplateShowUI = Label(ui.transform, "ComplateShowUI", "Live complete");
            ui.fullCombo = Label(ui.transform, "fullCombo", "Full combo");

            // Pause and resume: the resume countdown runs on unscaled time and its end state
            // carries the Unpause behaviour.
            BtnStartGame pause = Add<BtnStartGame>("BtnStartGame", ui.transform);
            // The tag must be defined in the project's tag list, or setting it fails.
            pause.gameObject.tag = "UIGamePlay";
            pause.testScript = song;
            pause.checkScore = judge;
            pause.pauseAll = Label(pause.transform, "pauseAll", "Paused");
            // The pause button and the song runner hold the same blockPause object, which starts
            // inactive.
            pause.blockPause = song.blockPause = new GameObject("blockPause");
            pause.blockPause.transform.SetParent(ui.transform, false);
            pause.blockPause.SetActive(false);
            pause.resume = pause.gameObject.AddComponent<Animator>();
            // UnscaledTime lets this animator keep advancing when Time.timeScale is zero.
            pause.resume.updateMode = AnimatorUpdateMode.UnscaledTime;
            pause.resume.AddState("UnpauseImage", "Unpause");
            pause.resume.AddState("Unpause", null, ScriptableObject.CreateInstance<Unpause>());

            // The MV level's pause, shown instead of the play's UI.
            PauseMVMode mv = Add<PauseMVMode>("PauseMV", p.transform);
            mv.mainGamePlayscript = p;
            mv.baseShootBeats = beats;
            mv.pauseAll = Label(mv.transform, "pauseAll", "Paused");
            mv.gameObject.SetActive(false);
            song.PauseMV = mv.gameObject;

            p.btnStartGame = pause;
            p.testScript = song;
            p.gamePlayScore = score;
            p.randomNoteSript = spawner;
            // stageAll is placed under Play, not under the page, and starts inactive.
            p.stageAll = new GameObject("stageAll");
            p.stageAll.transform.SetParent(play.transform, false);
            p.stageAll.SetActive(false);
        });
    }

    static Transform Point(string _name, Transform _parent, Vector3 _position)
    {
        // An empty marker. The world position is set after parenting, so _position is a world
        // coordinate.
        Transform point = new GameObject(_name).transform;
        point.SetParent(_parent, false);
        point.position = _position;
        return point;
    }

    /// <summary>An inactive object with a fixed label, shown when the code activates it.</summary>
    static GameObject Label(Transform _parent, string _name, string _text)
    {
        // Add places the Text under _parent. It is hidden before return, so callers get an
        // inactive object.
        Text text = Add<Text>(_name, _parent);
        text.text = _text;
        text.gameObject.SetActive(false);
        return text.gameObject;
    }
}
