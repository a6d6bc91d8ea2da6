// Part of the engine stand-in: an Animator keeps its parameters and the states played on each layer; nothing moves.
// With a controller's states, it enters the default one, runs the state's time on and calls its behaviours.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        internal RuntimeAnimatorController m_Controller;
        internal Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        internal Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        internal Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        internal Dictionary<int, AnimatorStateInfo> m_States = new Dictionary<int, AnimatorStateInfo>();

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }

        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public int GetInteger(string name) { int v; return m_Ints.TryGetValue(name, out v) ? v : 0; }
        public void SetInteger(string name, int value) { m_Ints[name] = value; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        internal HashSet<string> m_Triggers = new HashSet<string>();
        public void SetTrigger(string name) { m_Triggers.Add(name); }
        public void ResetTrigger(string name) { m_Triggers.Remove(name); }
        /// <summary>Whether the trigger is set and not yet reset (stand-in only: no state machine consumes it).</summary>
        public bool IsTriggerSet(string name) { return m_Triggers.Contains(name); }

        /// <summary>The parameters the stand-in has seen set.</summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var list = new List<AnimatorControllerParameter>();
                foreach (var n in m_Floats.Keys) list.Add(new AnimatorControllerParameter { name = n, type = AnimatorControllerParameterType.Float });
                foreach (var n in m_Ints.Keys) list.Add(new AnimatorControllerParameter { name = n, type = AnimatorControllerParameterType.Int });
                foreach (var n in m_Bools.Keys) list.Add(new AnimatorControllerParameter { name = n, type = AnimatorControllerParameterType.Bool });
                foreach (var n in m_Triggers) list.Add(new AnimatorControllerParameter { name = n, type = AnimatorControllerParameterType.Trigger });
                return list.ToArray();
            }
        }

        /// <summary>The state machine behaviours of the controller (none unless the start gives them).</summary>
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            var found = new List<T>();
            if (m_Controller != null) foreach (var b in m_Controller.behaviours.Concat(m_Controller.states.SelectMany(s => s.behaviours))) if (b is T) found.Add((T)b);
            return found.ToArray();
        }

        /// <summary>Records the state as the layer's current one ("Layer.State" or a bare name; layer -1 is 0).
        /// With no time given, a state already playing keeps its time and another starts at 0.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (layer < 0) layer = 0;
            int dot = stateName.LastIndexOf('.');
            string shortName = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
            string fullPath = dot >= 0 ? stateName : (layer == 0 ? "Base Layer" : "Layer " + layer) + "." + stateName;
            AnimatorStateInfo current;
            float time = !float.IsNegativeInfinity(normalizedTime) ? normalizedTime
                : m_States.TryGetValue(layer, out current) && current.IsName(fullPath) ? current.normalizedTime : 0f;
            AnimatorStateInfo previous;
            bool entered = !m_States.TryGetValue(layer, out previous) || !previous.IsName(fullPath);
            m_States[layer] = new AnimatorStateInfo(shortName, fullPath, time);
            if (!entered || layer != 0) return;
            foreach (var b in Behaviours(previous)) b.OnStateExit(this, previous, 0);
            foreach (var b in Behaviours(m_States[0])) b.OnStateEnter(this, m_States[0], 0);
        }

        /// <summary>A frame of the base layer (the player loop calls it after Update): the default state is
        /// entered, then the current state's time runs on by its length and its behaviours update.</summary>
        internal void Step(float deltaTime)
        {
            if (m_Controller == null || m_Controller.states.Length == 0) return;
            AnimatorStateInfo info;
            if (!m_States.TryGetValue(0, out info)) { Play(m_Controller.states[0].name, 0, 0f); return; }
            var state = State(info);
            if (state == null) return;
            m_States[0] = info = new AnimatorStateInfo(state.name, "Base Layer." + state.name, info.normalizedTime + deltaTime / state.length);
            foreach (var b in state.behaviours) b.OnStateUpdate(this, info, 0);
        }

        AnimatorControllerState State(AnimatorStateInfo info)
        {
            return m_Controller == null ? null : m_Controller.states.FirstOrDefault(s => info.IsName("Base Layer." + s.name));
        }

        IEnumerable<StateMachineBehaviour> Behaviours(AnimatorStateInfo info)
        {
            var state = State(info);
            return state == null ? new StateMachineBehaviour[0] : state.behaviours;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            return m_States.TryGetValue(layerIndex, out info) ? info : new AnimatorStateInfo();
        }
    }
}
