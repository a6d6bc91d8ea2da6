/*
 * On Awake, sets the music and sound-effect toggles from the shared AudioManager's current state,
 * and fills the version text with the app name and the AppConfig build details.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Audio;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeSettingsView : MonoBehaviour
    {
        [SerializeField]
        private Toggle musciToggle;
        [SerializeField]
        private Toggle sfxToggle;
        [SerializeField]
        private Toggle notificationToggle;
        [SerializeField]
        private Text versionText;

        #region MONOBEHAVIORS
        private void Awake ()
        {
            var audioManager = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();
            musciToggle.isOn = audioManager.IsMusicOn;
            sfxToggle.isOn = audioManager.IsSFXOn;
            // Produces three lines: the name, then a version line shaped "V<client> (<build>)
            // #<hash> <date>", then the game server.
            versionText.text = string.Format("{0}\nV{1} ({2}) #{3} {4}\n{5}", "Robocon", AppConfig.clientVersion, AppConfig.buildVersion, AppConfig.buildHash, AppConfig.buildDate, AppConfig.gameServer);
        }
        #endregion MONOBEHAVIORS
    }
}
