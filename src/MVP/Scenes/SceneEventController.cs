/*
 * Acts as a central hub for scene-system notifications. Each private event has a Subscribe and
 * Unsubscribe pair that adds or removes a handler, and a Raise method that invokes every handler
 * synchronously with the given argument. Request events bracket a scene request, and state-change
 * events report the controller that was pushed, popped, reloaded or loaded. The global events
 * carry a loaded root GameObject or an old/new scene name pair. The class only stores handlers, so
 * whoever calls the Raise methods decides the order in which events fire.
 */
using UnityEngine;
using System;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes
{
    public class SceneEventController : MonoBehaviour, ISceneEventController
    {
        //Request Events
        event Action<ISceneRequestModel> _onRequestStart;
        event Action<ISceneRequestModel> _onRequestFinish;
        //Scene State Change Events
        event Action<ISceneController> _onPush;
        event Action<ISceneController> _onPop;
        event Action<ISceneController> _onReload;
        event Action<ISceneController> _onLoad;
        //Global Scene Events
        event Action<GameObject> _onSceneLoaded;
        event Action<string, string> _onSceneChanged;

        //Subscriptions
        public void SubscribeOnRequestStart(Action<ISceneRequestModel> action)
        {
            _onRequestStart += action;
        }
        public void UnsubscribeOnRequestStart(Action<ISceneRequestModel> action)
        {
            _onRequestStart -= action;
        }
        public void RaiseOnRequestStart(ISceneRequestModel model)
        {
            // The null check is needed because an event with no handlers is null and invoking it
            // would throw; if one handler throws, handlers added after it do not run.
            if (_onRequestStart != null)
            {
                _onRequestStart(model);
            }
        }

        public void SubscribeOnRequestFinish(Action<ISceneRequestModel> action)
        {
            _onRequestFinish += action;
        }
        public void UnsubscribeOnRequestFinish(Action<ISceneRequestModel> action)
        {
            _onRequestFinish -= action;
        }
        public void RaiseOnRequestFinish(ISceneRequestModel model)
        {
            if (_onRequestFinish != null)
            {
                _onRequestFinish(model);
            }
        }

        public void SubscribeOnPush(Action<ISceneController> action)
        {
            _onPush += action;
        }
        public void UnsubscribeOnPush(Action<ISceneController> action)
        {
            _onPush -= action;
        }
        public void RaiseOnPushed(ISceneController pushed)
        {
            if (_onPush != null)
            {
                _onPush(pushed);
            }
        }

        public void SubscribeOnPop(Action<ISceneController> action)
        {
            _onPop += action;
        }
        public void UnsubscribeOnPop(Action<ISceneController> action)
        {
            _onPop -= action;
        }
        public void RaiseOnPop(ISceneController popped)
        {
            if (_onPop != null)
            {
                _onPop(popped);
            }
        }

        public void SubscribeOnReload(Action<ISceneController> action)
        {
            _onReload += action;
        }
        public void UnsubscribeOnReload(Action<ISceneController> action)
        {
            _onReload -= action;
        }
        public void RaiseOnReload(ISceneController reloaded)
        {
            if (_onReload != null)
            {
                _onReload(reloaded);
            }
        }

        public void SubscribeOnLoad(Action<ISceneController> action)
        {
            _onLoad += action;
        }
        public void UnsubscribeOnLoad(Action<ISceneController> action)
        {
            _onLoad -= action;
        }
        public void RaiseOnLoad(ISceneController loaded)
        {
            if (_onLoad != null)
            {
                _onLoad(loaded);
            }
        }

        public void SubscribeOnSceneChanged(Action<string,string> action)
        {
            _onSceneChanged += action;
        }
        /// <summary>
        /// This overload takes the two-string handler and removes it from the scene-changed event,
        /// so it is the counterpart of SubscribeOnSceneChanged.
        /// </summary>
        public void UnsubscribeOnReload(Action<string, string> action)
        {
            _onSceneChanged -= action;
        }
        public void RaiseOnSceneChanged(string oldScene, string newScene)
        {
            if (_onSceneChanged != null)
            {
                _onSceneChanged(oldScene, newScene);
            }
        }

		public void SubscribeOnSceneLoaded(Action<GameObject> action)
		{
			_onSceneLoaded += action;
		}
		public void UnsubscribeOnSceneLoaded(Action<GameObject> action)
		{
			_onSceneLoaded -= action;
		}
		public void RaiseOnSceneLoaded(GameObject loaded)
		{
			if (_onSceneLoaded != null)
			{
				_onSceneLoaded(loaded);
			}
		}
	}
}
