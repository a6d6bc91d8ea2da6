/*
 * Turns the event system off when a scene request starts and back on when it finishes, so it stays
 * off during transitions. Nothing is subscribed until HookSceneTransitions is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;

namespace BridaFen.Robocon.App.Common.EventSystem
{
    public class EventSystemTransitionHook : MonoBehaviour
    {
        public void HookSceneTransitions()
        {
            SceneSystemController.instance.Events.SubscribeOnRequestStart(
                _ => EventSystemController.instance.SetSystemState(false));
            SceneSystemController.instance.Events.SubscribeOnRequestFinish(
                _ =>
                {
                    EventSystemController.instance.SetSystemState(true);
                });
        }
    }
}
