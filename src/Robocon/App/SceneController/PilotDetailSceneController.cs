/*
 * Shows a pilot carousel passed in as scene data, refreshes its current entry on Reload, and
 * closes once on back.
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

namespace BridaFen.Robocon.App.SceneController
{
    public class PilotDetailSceneController : BaseSceneController<GamerPilotCarousel> {
        [SerializeField]
        private GamerPilotCarouselModel _carouselModel;
        public override void Initialize () {
            base.Initialize ();
            // Reset here so that the back button works again each time the scene is initialized.
            _isClosing = false;
            if (_carouselModel != null) {
                this._carouselModel.SetModel (this._modelData);
            }
        }

        /// <summary>
        /// Reload method. When collection changed use it to reload robots.
        /// </summary>
        public override void Reload() {
            if (_carouselModel != null) {
                // Only the current entry is swapped; the rest of the carousel stays as set in
                // Initialize.
                this._carouselModel.ReplaceCurrent (this._modelData.Current);
            }
        }

        private bool _isClosing;
        /// <summary>
        /// Callback for back button.
        /// </summary>
        public void OnBack() {
            // Ignores further back taps once closing has started, so Close runs a single time per
            // showing.
            if (_isClosing) {
                return;
            }
            _isClosing = true;
            this.Close();
        }
    }
}
