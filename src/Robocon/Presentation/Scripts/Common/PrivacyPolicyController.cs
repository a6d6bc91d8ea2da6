/*
 * Opens the privacy policy page at a fixed address through Unity's OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Scripts.Common
{
    public class PrivacyPolicyController : MonoBehaviour
    {
        /// <summary>
        /// Show PrivacyPolicy
        /// </summary>
        public void GoToPrivacyPolicy()
        {
            // The address is fixed here; no master data lookup is made.
            Application.OpenURL("http://legal.example/privacy");
        }
    }
}
