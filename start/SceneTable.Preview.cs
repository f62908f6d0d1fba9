using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Character.Animate;
using Cinemachine;
using Cinemachine.Timeline;
using Optimaize.ShareMat;
using StageTimeline;
using StageTimeline.Character;
using StageTimeline.Light;
using UnityEngine;
using UnityEngine.Timeline;
using EPage = OrderPages.EPage;

/// <summary>
/// GamePlay's stage show: PagePreviewStage with its stage flow, the preview and default say-hi
/// timelines the scene holds, and the builders of the stage prefabs, member models and timelines
/// the content server's bundles name (stage_hall, stage_open, model_character's models, tl_s1,
/// tl_s2, tl_greeting).
/// </summary>
public static partial class SceneTable
{
    static void PagesGamePlay_Preview()
    {
        BaseStageFlow flow = Add<BaseStageFlow>("StageFlow");
        Page<PagePreviewStage, UIPagePreviewStage>(EPage.PagePreviewStage, (p, ui) =>
        {
            p.stageFlow = flow;
            p.stageAsset.preview = Show("tl_preview", 4, Shot(0, 2, "CM vcam1"), Shot(2, 2, "CM vcam2"),
                Mode(0, StageLightMode.Dark, 0), Mode(2, StageLightMode.Normal, 1));
            p.timelineDefault = Show("tl_sayhi", 5, Shot(0, 5, "CM vcam3"), Mouth(0, MouthAnimateKey.Smile),
                Tint(0, new Color(1f, 0.8f, 0.6f), 0.5f), Animate(4, PlayStateEvent.Reset));
            ui.listModeGames = Items<Texture2D>(5);
            ui.listTextModeSong = new List<string> { "Easy", "Normal", "Hard", "Expert", "MV" };
            // The song runner, where the scene has one, starts and stops the dance on this page.
            TestScript song = Object.FindObjectOfType<TestScript>();
            if (song != null) song.pagePreviewStage = p;
        });
    }

    /// <summary>The bundle assets of the stage show and the member models, built as their prefabs are.</summary>
    static void StageAssets()
    {
        AssetBundle.Builders["stage_hall"] = () => Stage("stage_hall");
        AssetBundle.Builders["stage_open"] = () => Stage("stage_open");
        string models = File.ReadAllText(Path.Combine(Host.RepoRoot, "content", "assetModelCharacter", "androidAsset", "model_character"));
        foreach (Match model in Regex.Matches(models, "\"name\":\"([^\"]+)\""))
            AssetBundle.Builders[model.Groups[1].Value] = () => Model(model.Groups[1].Value);
        AssetBundle.Builders["tl_greeting"] = () => Show("tl_greeting", 5, Shot(0, 5, "CM vcam2"), Mouth(0, MouthAnimateKey.SmileTalk),
            Animate(0, PlayStateEvent.Start), Animate(4, PlayStateEvent.Reset));
        foreach (string song in new[] { "tl_s1", "tl_s2" })
            AssetBundle.Builders[song] = () => Show(song, 0, Shot(0, 4, "CM vcam1"), Shot(4, 4, "CM vcam2"), Shot(8, 4, "CM vcam3"),
                Mouth(0, MouthAnimateKey.Talk), Animate(0, PlayStateEvent.Start), Mode(6, StageLightMode.Soft, 1), Mode(9, StageLightMode.Normal, 1));
    }

    /// <summary>A stage prefab: the area with its timeline worker, director, light and character
    /// controls on one object, six hi and six dance stands, three virtual cameras, the lights (a moving
    /// one circling the stage), the members' pooled foot shadows (projectors, and planes or instanced
    /// meshes picked by GPU support), an emissive screen sharing its material with a side screen,
    /// and the pooled crowd spawned for the song.</summary>
    static GameObject Stage(string _name)
    {
        GameObject root = null;
        Engine.Build(() =>
        {
            root = new GameObject(_name);
            BaseStageArea area = root.AddComponent<BaseStageArea>();
            BaseStageLightControl lights = root.AddComponent<BaseStageLightControl>();
            BaseStageCharacterAnimator mouths = root.AddComponent<BaseStageCharacterAnimator>();
            area.tWorker = root.GetComponent<TimelineWorker>();
            area.hiPoints = Enumerable.Range(1, 6).Select(i => Child<Transform>("hi-" + i, root.transform)).ToArray();
            area.dancePoints = Enumerable.Range(1, 6).Select(i => Child<Transform>("dance-" + i, root.transform)).ToArray();
            area.virtualCamera = Enumerable.Range(1, 3).Select(i => Child<CinemachineVirtualCamera>("CM vcam" + i, root.transform)).ToArray();
            foreach (CinemachineVirtualCamera cam in area.virtualCamera) cam.gameObject.AddComponent<Animator>();
            LightVolumeControl front = Child<LightVolumeControl>("Light Front", root.transform);
            front.targetLight = front.gameObject.AddComponent<Light>();
            CharacterLightControl members = Child<CharacterLightControl>("Member Light", root.transform);
            LightAnimator moving = Child<LightAnimator>("Moving Light", root.transform);
            moving.transform.localPosition = new Vector3(0, 6, -3);
            moving.gameObject.AddComponent<OrbitAround>().target = root.transform;
            moving.gameObject.AddComponent<KeepLookAt>().target = root.transform;
            StageShadowControl shadows = Child<StageShadowControl>("Shadows", root.transform);
            shadows.prefab = Pool(Engine.Prefab<ShadowProjector>("Shadow Projector"));
            ShadowGPUSelect feet = Child<ShadowGPUSelect>("Foot Shadows", root.transform);
            StageShadowMovingControl planes = Child<StageShadowMovingControl>("Planes", feet.transform);
            ShadowPlane plane = Engine.Prefab<ShadowPlane>("Shadow Plane");
            plane.gameObject.AddComponent<MeshRenderer>();
            Inspector(planes, "shadow", Pool(plane));
            Inspector(feet, "normalShadow", planes);
            Inspector(feet, "gpuShadow", Child<StageShadowMeshIntControl>("Instanced", feet.transform));
            // The screen's glow follows the light modes; it hands its material copies on to the side screen.
            StandardEmissiveShareLightControl screen = Authored(Child<MeshRenderer>("Screen", root.transform).gameObject.AddComponent<StandardEmissiveShareLightControl>());
            ShareMaterialToRenderers side = Authored(Child<MeshRenderer>("Screen Side", root.transform).gameObject.AddComponent<ShareMaterialToRenderers>());
            side.GetComponent<MeshRenderer>().sharedMaterial = screen.GetComponent<MeshRenderer>().sharedMaterial;
            ShareMaterialSetup.MaterialAccquireEvent shared = new ShareMaterialSetup.MaterialAccquireEvent();
            shared.AddListener(side.SetupByMaterial);
            Inspector(screen, "onMaterialSetup", shared);
            lights.environments = new[] { new LightGroup { groupName = "front", shots = new BaseLightShotControl[] { front, members, shadows, feet, screen }, animates = new BaseLightAnimateControl[] { moving } } };
            lights.props = new[] { new LightGroup { groupName = "DEFAULT", shots = new BaseLightShotControl[0], animates = new BaseLightAnimateControl[0] } };
            lights.events.doResetLight.AddListener(front.ResetLight);
            lights.events.doResetLight.AddListener(members.ResetLight);
            lights.events.doResetLight.AddListener(shadows.ResetLight);
            lights.events.doResetLight.AddListener(feet.ResetLight);
            lights.events.doResetLight.AddListener(screen.ResetLight);
            area.events.OnCharacterSet.AddListener(members.OnCharacterSet);
            area.events.OnCharacterSet.AddListener(shadows.OnCharacterSet);
            area.events.OnCharacterSet.AddListener(feet.OnCharacterSet);
            area.events.OnCharacterSet.AddListener(mouths.OnCharacterSet);
            // The crowd is spawned from its pool when the song is readied and plays with it.
            AudienceBlubGenerator crowd = Child<AudienceBlubGenerator>("Audience", root.transform);
            crowd.transform.localPosition = new Vector3(0, 0, -4);
            AudienceBlub blub = Authored(Engine.Prefab<AudienceBlub>("Audience Blub"));
            ParticleSystem.MainModule authored = blub.particle.main;
            authored.playOnAwake = false;
            crowd.particles = new ObjectPools.BasePoolPrefab[] { Pool(blub) };
            area.events.OnPrepareMusic.AddListener(crowd.Spawn);
            area.events.OnPlayMusic.AddListener(crowd.PlayParticles);
        });
        return root;
    }

    /// <summary>A member model: the character with its animator's override controller, a rig whose
    /// head, body, hands and feet the part provider finds, a skinned mesh and its shadow.</summary>
    static GameObject Model(string _name)
    {
        GameObject root = null;
        Engine.Build(() =>
        {
            root = new GameObject(_name);
            Animator animator = root.AddComponent<Animator>();
            animator.runtimeAnimatorController = new AnimatorOverrideController();
            EmoteCharacter character = root.AddComponent<EmoteCharacter>();
            Inspector(character, "animator", animator);
            Transform pelvis = Child<Transform>("Bip001 Pelvis", root.transform);
            Transform spine = Child<Transform>("Bip001 Spine2", pelvis);
            Child<Transform>("Bip001 Head", spine);
            foreach (string limb in new[] { "Bip001 L Hand", "Bip001 R Hand", "Bip001 L Foot", "Bip001 R Foot" }) Child<Transform>(limb, pelvis);
            Child<SkinnedMeshRenderer>("Body Mesh", root.transform);
            root.GetComponent<CharacterPartProvider>().SearchBodyPart();
            character.CollectRenderer();
            Inspector(root.AddComponent<Character.CharacterShadow>(), "partProvider", root.GetComponent<CharacterPartProvider>());
        });
        return root;
    }

    /// <summary>A component as its author added it in the editor, where adding it runs its Reset.</summary>
    static T Authored<T>(T _component) where T : Component
    {
        _component.GetType().GetMethod("Reset", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)?.Invoke(_component, null);
        return _component;
    }

    /// <summary>A pool source asset of one prefab.</summary>
    static ObjectPools.PoolPrefabScriptable Pool(ObjectPools.PoolableObject _prefab)
    {
        ObjectPools.PoolPrefabScriptable pool = ScriptableObject.CreateInstance<ObjectPools.PoolPrefabScriptable>();
        Inspector(pool, "prefab", _prefab);
        return pool;
    }

    /// <summary>Sets a private serialized field, as the inspector does.</summary>
    static void Inspector(object _target, string _field, object _value)
    {
        for (System.Type type = _target.GetType(); type != null; type = type.BaseType)
        {
            System.Reflection.FieldInfo field = type.GetField(_field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            if (field != null) { field.SetValue(_target, _value); return; }
        }
    }

    static T Child<T>(string _name, Transform _parent) where T : Component
    {
        GameObject obj = new GameObject(_name);
        obj.transform.SetParent(_parent, false);
        return obj.AddComponent<T>();
    }

    /// <summary>A timeline of the given clips, each on the track its kind goes on, with a camera track
    /// for main_camera. A duration of 0 is the end of the last clip (a bundle sets its own).</summary>
    static TimelineAsset Show(string _name, double _duration, params System.Action<TimelineAsset>[] _clips)
    {
        TimelineAsset timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        timeline.name = _name;
        timeline.fixedDuration = _duration;
        timeline.CreateTrack<AnimationTrack>("main_camera");
        foreach (System.Action<TimelineAsset> clip in _clips) clip(timeline);
        return timeline;
    }

    static T Track<T>(TimelineAsset _timeline, string _name) where T : TrackAsset, new()
    {
        return _timeline.outputs.Select(b => b.sourceObject).OfType<T>().FirstOrDefault() ?? _timeline.CreateTrack<T>(_name);
    }

    static System.Action<TimelineAsset> Shot(double _start, double _length, string _camera)
    {
        return t =>
        {
            TimelineClip clip = Track<CinemachineTrack>(t, "Cinemachine").CreateClip<CinemachineShot>();
            clip.start = _start;
            clip.duration = _length;
            clip.displayName = _camera;
        };
    }

    static System.Action<TimelineAsset> LightClip<TClip>(double _start, System.Action<TClip> _set) where TClip : BaseLightClip
    {
        return t =>
        {
            TimelineClip clip = Track<StageLightTrack>(t, "Light").CreateClip<TClip>();
            clip.start = _start;
            clip.duration = 1;
            _set((TClip)clip.asset);
        };
    }

    static System.Action<TimelineAsset> Mode(double _start, StageLightMode _mode, float _fade)
    {
        return LightClip<StageLightClip>(_start, c => { c.mode = _mode; c.translateDuration = _fade; });
    }

    static System.Action<TimelineAsset> Tint(double _start, Color _color, float _fade)
    {
        return LightClip<StageColorLightClip>(_start, c => { c.color = _color; c.translateDuration = _fade; });
    }

    static System.Action<TimelineAsset> Animate(double _start, PlayStateEvent _event)
    {
        return LightClip<BaseLightAnimateClip>(_start, c => c.playState = _event);
    }

    static System.Action<TimelineAsset> Mouth(double _start, MouthAnimateKey _key)
    {
        return t =>
        {
            TimelineClip clip = Track<CharacterAnimateTrack>(t, "Mouth").CreateClip<MouthTrackClip>();
            clip.start = _start;
            clip.duration = 1;
            ((MouthTrackClip)clip.asset).mouthKey = _key;
        };
    }
}
