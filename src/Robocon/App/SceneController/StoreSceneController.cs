/*
 * Runs a persistent store hub. Its canvases are hidden on Deinitialize and shown again on
 * Initialize. Initialize also pushes the frontend audio state and loads the store and gacha banner
 * lists when those instantiators are assigned.
 */
using BridaFen.Common;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using BridaFen.Robocon.App.Audio;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.App.SceneController
{
    public class StoreSceneController : SceneWithHudController {
        [SerializeField]
        private StoreBannerInstantiator _storeInstantiator;
        [SerializeField]
        private ServerGachaBannerInstantiator _gachaInstantiator;

        /// <summary>
        /// Overlapping canvases that need toggling.
        /// </summary>
        private Canvas[] _canvases;

        /// <summary>
        /// Makes the scene persistent and collects its canvases.
        /// </summary>
        protected override void Awake () {
            // Set before base.Awake runs. The canvases are collected only here, from children that
            // are active at that point.
            this.SetPersistent (true);
            base.Awake ();
            this._canvases = this.gameObject.GetComponentsInChildren<Canvas> ();
        }

        public override void Initialize () {
            base.Initialize ();
            this.audioManager.PushState(AudioStateType.Frontend);
            GameObjectUtility.SetActive (this._canvases, true);
			// Either instantiator may be left unassigned, and a missing one is skipped. Each
			// assigned one loads again on every Initialize.
			if (this._storeInstantiator != null) {
				this._storeInstantiator.Load ();
			}
            if (this._gachaInstantiator != null) {
                this._gachaInstantiator.Load ();
            }
        }

        public override void Deinitialize () {
            // Only the canvases are hidden; the scene stays loaded for the next Initialize.
            GameObjectUtility.SetActive (this._canvases, false);
        }
    }
}
