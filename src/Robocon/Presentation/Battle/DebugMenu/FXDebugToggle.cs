/*
 * Debug toggle that activates or deactivates the scene's FXFactory object, which is found once in
 * Awake.
 */
using UnityEngine;
using BridaFen.Robocon.App.Battle;

namespace BridaFen.Robocon.Presentation.Battle.DebugMenu
{
    public class FXDebugToggle : MonoBehaviour
    {
        private FXFactory _fxFactory;

        private void Awake()
        {
            _fxFactory = FindObjectOfType<FXFactory>();
        }


        public void Toggle(bool isOn)
        {
            _fxFactory.gameObject.SetActive(isOn);
        }
    }
}
