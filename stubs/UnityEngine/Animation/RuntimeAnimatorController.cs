// Part of the engine stand-in: an animator controller asset, known by its name, with the clips and
// state machine behaviours the start gives it, and its base layer's states (the first is the default).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        /// <summary>Stand-in only: the base layer's states, with the behaviours each one holds.</summary>
        public AnimatorControllerState[] states = new AnimatorControllerState[0];
    }

    /// <summary>Stand-in only: a state of the base layer, its clip's length in seconds and its behaviours.
    /// No transitions: a state is left only when the code plays another.</summary>
    public class AnimatorControllerState
    {
        public string name = "";
        public float length = 1f;
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
    }

    public sealed class AnimationClip : Object
    {
        public float length;
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name = "";
        public AnimatorControllerParameterType type;
    }
}
