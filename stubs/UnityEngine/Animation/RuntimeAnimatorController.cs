// Part of the engine stand-in: an animator controller asset, known by its name.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
