// Stand-in for the Adjust attribution SDK: there is no attribution server, so start goes to the log.
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }

    /// <summary>
    /// The settings the game starts Adjust with.
    /// </summary>
    public class AdjustConfig
    {
        public string appToken { get; private set; }
        public AdjustEnvironment environment { get; private set; }

        public AdjustConfig(string appToken, AdjustEnvironment environment)
        {
            this.appToken = appToken;
            this.environment = environment;
        }
    }

    /// <summary>
    /// The component the game adds to a game object, and the entry that starts tracking.
    /// </summary>
    public class Adjust : MonoBehaviour
    {
        public static bool IsStarted { get; private set; }

        public static void start(AdjustConfig adjustConfig)
        {
            IsStarted = true;
            Debug.Log(string.Format("[Adjust] start ({0})", adjustConfig.environment));
        }
    }
}
