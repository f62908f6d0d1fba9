// Stand-in for UnityEngine.Playables and UnityEngine.Timeline: a TimelineAsset holds tracks of
// clips and a duration; a PlayableDirector plays its asset on the frame clock, calls each clip's
// OnBehaviourPlay when the clip's start is reached and raises stopped when the asset ends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }
    public struct PlayableGraph { }
    public struct FrameData { }

    public struct Playable
    {
        internal PlayableBehaviour behaviour;
        public static Playable Null { get { return new Playable(); } }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        T behaviour;
        public static ScriptPlayable<T> Create(PlayableGraph graph) { return new ScriptPlayable<T> { behaviour = new T() }; }
        public T GetBehaviour() { return behaviour; }
        public static implicit operator Playable(ScriptPlayable<T> p) { return new Playable { behaviour = p.behaviour }; }
    }

    public abstract class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
    }

    public struct PlayableBinding
    {
        public Object sourceObject { get; internal set; }
        public string streamName { get; internal set; }
        public Type outputTargetType { get; internal set; }
    }

    /// <summary>
    /// Only defaultValue is kept; Unity's ExposedReference also has exposedName and Resolve, which
    /// are not here.
    /// </summary>
    public struct ExposedReference<T> where T : Object
    {
        public Object defaultValue;
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        /// <summary>
        /// Gives 0 here, where Unity's base gives PlayableBinding.DefaultDuration (positive
        /// infinity), so CreateClip below gives a clip of such an asset a duration of 0.
        /// </summary>
        public virtual double duration { get { return 0; } }
        public virtual IEnumerable<PlayableBinding> outputs { get { return new PlayableBinding[0]; } }
        public virtual Playable CreatePlayable(PlayableGraph graph, GameObject owner) { return Playable.Null; }
    }

    public class PlayableDirector : Behaviour
    {
        readonly Dictionary<Object, Object> bindings = new Dictionary<Object, Object>();
        List<KeyValuePair<double, Playable>> pending;
        public PlayableAsset playableAsset;
        public double time;
        public PlayState state { get; private set; }
        public event Action<PlayableDirector> played, paused, stopped;

        public void Play()
        {
            if (pending == null)
            {
                if (playableAsset == null) return;
                pending = new List<KeyValuePair<double, Playable>>();
                foreach (TrackAsset track in (playableAsset as TimelineAsset)?.tracks ?? new List<TrackAsset>())
                    foreach (TimelineClip clip in track.clips)
                        pending.Add(new KeyValuePair<double, Playable>(clip.start, track.CreateClipPlayable(clip, this)));
                Engine.OnFrame += Tick;
            }
            if (state == PlayState.Playing) return;
            state = PlayState.Playing;
            played?.Invoke(this);
        }
        public void Pause()
        {
            if (state != PlayState.Playing) return;
            state = PlayState.Paused;
            paused?.Invoke(this);
        }
        public void Stop()
        {
            if (pending == null) return;
            pending = null;
            state = PlayState.Paused;
            time = 0;
            Engine.OnFrame -= Tick;
            stopped?.Invoke(this);
        }
        /// <summary>Starts the clips whose start the time has reached.</summary>
        public void Evaluate()
        {
            if (pending == null) return;
            foreach (KeyValuePair<double, Playable> p in pending.Where(p => p.Key <= time + 1e-6).ToArray())
            {
                pending.Remove(p);
                p.Value.behaviour?.OnBehaviourPlay(p.Value, new FrameData());
            }
        }
        void Tick()
        {
            if (destroyed) { Engine.OnFrame -= Tick; return; }
            if (state != PlayState.Playing || !isActiveAndEnabled) return;
            time += Time.deltaTime;
            Engine.Guard(() =>
            {
                Evaluate();
                if (time >= (playableAsset == null ? 0 : playableAsset.duration) - 1e-6) Stop();
                return null;
            });
        }

        public void SetGenericBinding(Object key, Object value) { if (!ReferenceEquals(key, null)) bindings[key] = value; }
        public Object GetGenericBinding(Object key)
        {
            Object value;
            return !ReferenceEquals(key, null) && bindings.TryGetValue(key, out value) ? value : null;
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    /// <summary>
    /// Only None is defined here; Unity's ClipCaps also has Looping, Extrapolation, ClipIn,
    /// SpeedMultiplier, Blending and All.
    /// </summary>
    [Flags] public enum ClipCaps { None = 0 }
    public interface ITimelineClipAsset { ClipCaps clipCaps { get; } }

    /// <summary>
    /// The clip type passed to TrackClipTypeAttribute is dropped here, while Unity's attribute
    /// keeps it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TrackClipTypeAttribute : Attribute { public TrackClipTypeAttribute(Type clipClass) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public readonly Type type;
        public TrackBindingTypeAttribute(Type type) { this.type = type; }
    }

    public class TimelineClip
    {
        public Object asset;
        public string displayName = "";
        public double start, duration;
    }

    public abstract class TrackAsset : PlayableAsset
    {
        internal readonly List<TimelineClip> clips = new List<TimelineClip>();
        public IEnumerable<TimelineClip> GetClips() { return clips; }
        /// <summary>The clip's playable as the director starts it; a track may give its clips what it is bound to.</summary>
        internal virtual Playable CreateClipPlayable(TimelineClip clip, PlayableDirector director)
        {
            return clip.asset is PlayableAsset a ? a.CreatePlayable(new PlayableGraph(), director.gameObject) : Playable.Null;
        }
        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            T asset = ScriptableObject.CreateInstance<T>();
            TimelineClip clip = new TimelineClip { asset = asset, displayName = typeof(T).Name, duration = asset.duration };
            clips.Add(clip);
            return clip;
        }
    }

    /// <summary>A track of animation clips, bound to an Animator.</summary>
    [TrackBindingType(typeof(Animator))]
    public class AnimationTrack : TrackAsset { }

    /// <summary>Its duration is fixedDuration when set, else the end of its last clip.</summary>
    public class TimelineAsset : PlayableAsset
    {
        public double fixedDuration;
        internal readonly List<TrackAsset> tracks = new List<TrackAsset>();
        public override double duration
        {
            // fixedDuration counts here whenever it is above 0, whereas Unity uses it only when
            // durationMode is FixedLength.
            get { return fixedDuration > 0 ? fixedDuration : tracks.SelectMany(t => t.clips).Select(c => c.start + c.duration).DefaultIfEmpty(0).Max(); }
        }
        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                return tracks.Select(t => new PlayableBinding
                {
                    sourceObject = t,
                    streamName = t.name,
                    outputTargetType = ((TrackBindingTypeAttribute)Attribute.GetCustomAttribute(t.GetType(), typeof(TrackBindingTypeAttribute)))?.type
                }).ToArray();
            }
        }
        public T CreateTrack<T>(string trackName) where T : TrackAsset, new()
        {
            T track = ScriptableObject.CreateInstance<T>();
            track.name = trackName;
            tracks.Add(track);
            return track;
        }
    }
}
