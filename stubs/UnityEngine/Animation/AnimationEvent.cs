// Engine stand-in: the arguments an animation event hands to its receiver.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName = "";
        public string stringParameter = "";
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }
}
