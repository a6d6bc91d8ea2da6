// Part of the engine stand-in: an audio clip asset; no samples are held.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length;
    }
}
