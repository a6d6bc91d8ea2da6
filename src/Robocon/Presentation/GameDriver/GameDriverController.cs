using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.GameDriver {
    /// <summary>
    /// Takes the player to a destination named by the master data (a mission's screen, a
    /// notification's screen): a web address is opened in the browser, a "Popups/..." path is
    /// pushed as a popup, and any other name is pushed as a scene. A parameter, when given, is
    /// passed to the scene or popup as its data.
    /// </summary>
    public static class GameDriverController {
        private const string POPUP_PREFIX = "Popups/";

        public static void Load(string screen) {
            Load(screen, null);
        }

        /// <summary>
        /// An empty name does nothing.
        /// </summary>
        public static void Load(string screen, string param) {
            if (string.IsNullOrEmpty(screen)) {
                return;
            }

            Pointer pointer = Resolve(screen, param);
            switch (pointer.Type) {
                case PointerType.URL:
                    Application.OpenURL(pointer.Name);
                    break;

                case PointerType.POPUP:
                    if (pointer.RequireID == PointerDataRequirement.Required) {
                        SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<string>(pointer.Name, param));
                    } else {
                        SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel(pointer.Name));
                    }
                    break;

                case PointerType.SCENE:
                    if (pointer.RequireID == PointerDataRequirement.Required) {
                        SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<string>(pointer.Name, param));
                    } else {
                        SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel(pointer.Name));
                    }
                    break;

                default:
                    Debug.LogWarningFormat("Unknown destination [{0}]", screen);
                    break;
            }
        }

        private static Pointer Resolve(string screen, string param) {
            PointerDataRequirement requirement = string.IsNullOrEmpty(param) ? PointerDataRequirement.None : PointerDataRequirement.Required;
            if (screen.StartsWith("http://") || screen.StartsWith("https://")) {
                return new Pointer(screen, PointerType.URL);
            }
            if (screen.StartsWith(POPUP_PREFIX)) {
                return Pointer.CreatePopupPointer(screen, requirement);
            }
            return Pointer.CreateScenePointer(screen, requirement);
        }
    }
}
