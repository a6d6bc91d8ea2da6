using UnityEngine;

namespace BridaFen.TimeModule
{
    /// <summary>
    /// Unity's game clock, which follows the time scale.
    /// </summary>
    public class UnityTimeProvider : MonoBehaviour, ITimeProvider
    {
        float ITimeProvider.Time { get { return UnityEngine.Time.time; } }
    }
}
