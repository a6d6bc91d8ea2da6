/*
 * Lets callers add and remove handlers for the scene system's events. These are request start and
 * finish, a scene controller being pushed, popped, reloaded or loaded, a scene change carrying two
 * strings, and a loaded scene's GameObject.
 */
using System;
using UnityEngine;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes
{
    /// <summary>
    /// The scene system's events that other scripts subscribe to.
    /// </summary>
    public interface ISceneEventController
    {
        void SubscribeOnRequestStart(Action<ISceneRequestModel> action);
        void UnsubscribeOnRequestStart(Action<ISceneRequestModel> action);
        void SubscribeOnRequestFinish(Action<ISceneRequestModel> action);
        void UnsubscribeOnRequestFinish(Action<ISceneRequestModel> action);
        void SubscribeOnPush(Action<ISceneController> action);
        void UnsubscribeOnPush(Action<ISceneController> action);
        void SubscribeOnPop(Action<ISceneController> action);
        void UnsubscribeOnPop(Action<ISceneController> action);
        void SubscribeOnReload(Action<ISceneController> action);
        void UnsubscribeOnReload(Action<ISceneController> action);
        void SubscribeOnLoad(Action<ISceneController> action);
        void UnsubscribeOnLoad(Action<ISceneController> action);
        void SubscribeOnSceneChanged(Action<string, string> action);
        /// <summary>
        /// Overloads UnsubscribeOnReload by parameter type. This overload is the one that takes
        /// Action&lt;string, string&gt;, the delegate type SubscribeOnSceneChanged adds.
        /// </summary>
        void UnsubscribeOnReload(Action<string, string> action);
        void SubscribeOnSceneLoaded(Action<GameObject> action);
        void UnsubscribeOnSceneLoaded(Action<GameObject> action);
    }
}
