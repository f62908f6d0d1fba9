// Stand-in for Unity's Animator and AnimationCurve. The Animator keeps its parameters; every state
// lasts one second of game time from its Play, so code that waits on it goes on.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        float stateStart = Time.time;
        string state = "";
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void Play(string stateName) { stateStart = Time.time; state = stateName; Entered(stateName); }
        partial void Entered(string stateName);
        /// <summary>
        /// Switches state at once with no blend, whereas Unity fades between the two states over
        /// the given duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // Seconds since Play; as each state lasts one second here, this stands for Unity's
            // normalized time.
            return new AnimatorStateInfo { normalizedTime = Time.time - stateStart, name = state };
        }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { float v; return parameters.TryGetValue(name, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; }
        public bool GetBool(string name) { return GetFloat(name) != 0f; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        internal string name;
        public bool IsName(string name) { return name == this.name; }
        /// <summary>
        /// Fixed at one second, unlike Unity, which gives the playing clip's length.
        /// </summary>
        public float length { get { return 1f; } }
        public float speed { get { return 1f; } }
        public float speedMultiplier { get { return 1f; } }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public AnimationClip this[string name] { get { AnimationClip c; return clips.TryGetValue(name, out c) ? c : null; } set { clips[name] = value; } }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>Keys made from a time and a value have flat tangents: a smooth step between keys.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time < b.time) return Mathf.SmoothStep(a.value, b.value, (time - a.time) / (b.time - a.time));
            }
            return keys[keys.Length - 1].value;
        }
    }
}
