// Stand-in of the Unity engine: the animator's parameters and the plainest state machine that an
// animator controller asset would hold, set up by the host in code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        float timeInState;
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        public AnimatorState current { get; private set; }

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);

        /// <summary>Enters the first state, then takes a transition (a trigger consumes it) or updates the state.</summary>
        internal void Tick(float dt)
        {
            if (current == null)
            {
                if (states.Count > 0) Enter(states[0]);
                return;
            }
            timeInState += dt;
            AnimatorTransition t = current.transitions.FirstOrDefault(x => x.trigger != null ? GetBool(x.trigger) : timeInState >= x.exitTime);
            if (t == null)
            {
                foreach (StateMachineBehaviour b in current.behaviours) b.OnStateUpdate(this, default, 0);
                return;
            }
            if (t.trigger != null) ResetTrigger(t.trigger);
            foreach (StateMachineBehaviour b in current.behaviours) b.OnStateExit(this, default, 0);
            Enter(t.destination);
        }

        void Enter(AnimatorState state)
        {
            current = state;
            timeInState = 0;
            foreach (StateMachineBehaviour b in state.behaviours) b.OnStateEnter(this, default, 0);
        }
    }

    public class AnimatorState
    {
        public string name;
        public StateMachineBehaviour[] behaviours = { };
        public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
    }

    /// <summary>Taken on its trigger, or without one once the state has run exitTime seconds.</summary>
    public class AnimatorTransition
    {
        public AnimatorState destination;
        public string trigger;
        public float exitTime;
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
