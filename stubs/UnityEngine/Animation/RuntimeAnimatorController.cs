// Part of the engine stand-in: an animator controller asset, known by its name, with the clips and
// state machine behaviours the start gives it.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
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
