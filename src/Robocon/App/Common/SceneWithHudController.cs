/*
 * Abstract scene controller bases, one generic and one not, that fetch the shared header, footer
 * and AudioManager from InstanceService in Awake, creating them on first use, so derived scenes
 * can show, hide or shift them. A derived class that overrides Awake must call base.Awake, or
 * these fields stay null.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.App.Common.Hud;
using BridaFen.Robocon.App.Audio;

namespace BridaFen.Robocon.App.Common {
    public abstract class SceneWithHudController<T> : BaseSceneController<T> {
        protected MainHeaderImpl topMenu;
        protected MainFooterImpl botMenu;
        protected AudioManager audioManager;

        /// <summary>
        /// Runs at Awake so the fields are set before the derived scene's Start.
        /// </summary>
        protected virtual void Awake() {
            topMenu = Singleton<InstanceService>.instance.GetTopHud();
            botMenu = Singleton<InstanceService>.instance.GetBotHud();
            audioManager = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();
        }
    }

    public abstract class SceneWithHudController : BaseSceneController {
        protected MainHeaderImpl topMenu;
        protected MainFooterImpl botMenu;
        protected AudioManager audioManager;

        protected virtual void Awake() {
            topMenu = Singleton<InstanceService>.instance.GetTopHud();
            botMenu = Singleton<InstanceService>.instance.GetBotHud();
            audioManager = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();
        }
    }
}
