/*
 * Flips a two-sided banner: the front and back GameObjects are shown one at a time, starting
 * front-up, and each tap plays the shared button sound before swapping which side is active. The
 * AudioManager is resolved once in Awake from the InstanceService singleton. Awake throws if that
 * object has no AudioManager component.
 */
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeBannerController : MonoBehaviour {

        [SerializeField]
        private GameObject front;
        [SerializeField]
        private GameObject back;

        private AudioManager audioManager;

        private void Awake () {
            audioManager = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();

            if (audioManager == null) {
                // Failing here stops the tap handlers from later running with a null manager.
                throw new UnityException("No AudioManager found");
            }

            ActivateFront(true);
            ActivateBack(false);
        }

        #region Event

        public void OnFrontTap() {
            audioManager.OnCommonButtonTap();

            ActivateFront(false);
            ActivateBack(true);
        }

        public void OnBackTap() {
            audioManager.OnCommonButtonTap();

            ActivateFront(true);
            ActivateBack(false);
        }

        public void OnActionButton() {
            audioManager.OnCommonButtonTap();
        }
        #endregion Event

        /// <summary>
        /// A missing reference logs an error and is skipped, so the other side can still be
        /// toggled.
        /// </summary>
        private void ActivateFront(bool active) {
            if (front == null) {
                Debug.LogError("Unassigned Front GameObject");
                return;
            }

            front.SetActive(active);
        }

        private void ActivateBack(bool active) {
            if (back == null) {
                Debug.LogError("Unassigned Back GameObject");
                return;
            }

            back.SetActive(active);
        }
    }
}
