// Stand-in for what an Animator controller of a scene holds beyond its states' names: the
// StateMachineBehaviours on a state (OnStateEnter runs when the state is entered) and the state
// that follows one when it ends (one second after it starts, on unscaled time in UnscaledTime mode).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public partial class Animator
    {
        public AnimatorUpdateMode updateMode;
        readonly Dictionary<string, KeyValuePair<string, StateMachineBehaviour[]>> states = new Dictionary<string, KeyValuePair<string, StateMachineBehaviour[]>>();
        float enteredAt;

        float Clock { get { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time; } }

        /// <summary>The stand-in's own set-up call: a state of the controller, the state it moves on
        /// to when it ends (null: none) and its behaviours.</summary>
        public void AddState(string name, string next, params StateMachineBehaviour[] behaviours)
        {
            states[name] = new KeyValuePair<string, StateMachineBehaviour[]>(next, behaviours);
        }

        partial void Entered(string stateName)
        {
            enteredAt = Clock;
            KeyValuePair<string, StateMachineBehaviour[]> entry;
            if (states.TryGetValue(stateName, out entry))
                foreach (StateMachineBehaviour behaviour in entry.Value) behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        void Update()
        {
            KeyValuePair<string, StateMachineBehaviour[]> entry;
            if (states.TryGetValue(state, out entry) && entry.Key != null && Clock - enteredAt >= 1f) Play(entry.Key);
        }
    }
}
