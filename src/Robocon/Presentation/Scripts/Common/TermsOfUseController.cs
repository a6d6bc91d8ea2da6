/*
 * Opens the terms of use page at a fixed address through Unity's OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Scripts.Common
{
    public class TermsOfUseController : MonoBehaviour
    {
        /// <summary>
        /// Show TermsOfUse
        /// </summary>
        public void GoToTermsOfUse()
        {
            // The address is fixed here; no master data lookup is made.
            Application.OpenURL("http://legal.example/terms");
        }
    }
}
