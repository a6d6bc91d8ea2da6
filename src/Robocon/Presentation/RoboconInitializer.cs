/*
 * Fetches the top and bottom HUD and the audio manager from the InstanceService singleton. This
 * happens in Awake when _initializeOnAwake is set, or whenever Initialize is called. The fetched
 * references are held only in local variables.
 */
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation
{
    public class RoboconInitializer : MonoBehaviour
    {
        [SerializeField]
        private bool _initializeOnAwake;

        #region Unity lifecycle

        private void Awake()
        {
            if (_initializeOnAwake)
            {
                Initialize();
            }
        }

        #endregion

        public void Initialize()
        {
            var topHud = Singleton<InstanceService>.instance.GetTopHud();
            var botHud = Singleton<InstanceService>.instance.GetBotHud();
            var audio = Singleton<InstanceService>.instance.AudioManager;
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
           
        }
    }
}
