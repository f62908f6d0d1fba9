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
        string current;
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
            current = stateName;
            enteredAt = Clock;
            KeyValuePair<string, StateMachineBehaviour[]> state;
            if (states.TryGetValue(stateName, out state))
                foreach (StateMachineBehaviour behaviour in state.Value) behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        void Update()
        {
            KeyValuePair<string, StateMachineBehaviour[]> state;
            if (current != null && states.TryGetValue(current, out state) && state.Key != null && Clock - enteredAt >= 1f) Play(state.Key);
        }
    }
}
