/*
 * A MonoBehaviour that implements the popup event subscriptions and adds public Raise methods for
 * other code to fire them. Each event is a plain multicast delegate, so handlers run at once on
 * the raising thread in the order they subscribed. Subscribing the same delegate twice makes it
 * run twice, and removing one that was never added is ignored.
 */
using System;
using UnityEngine;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.MVP.Popups
{
    /// <summary>
    /// Hub for popup request events; raising with no subscribers does nothing.
    /// </summary>
    public class PopupEventController : MonoBehaviour, IPopupEventController
    {
        event Action<IPopupRequestModel> _onRequestStart;
        event Action<IPopupRequestModel> _onRequestFinish;
        event Action<IPopupController> _onPush;

        public void SubscribeOnRequestStart(Action<IPopupRequestModel> action)
        {
            _onRequestStart += action;
        }
        public void UnsubscribeOnRequestStart(Action<IPopupRequestModel> action)
        {
            _onRequestStart -= action;
        }
        public void RaiseOnRequestStart(IPopupRequestModel model)
        {
            // An event with no handlers is null, so invoking it without this check would throw.
            if (_onRequestStart != null)
            {
                _onRequestStart(model);
            }
        }

        public void SubscribeOnRequestFinish(Action<IPopupRequestModel> action)
        {
            _onRequestFinish += action;
        }
        public void UnsubscribeOnRequestFinish(Action<IPopupRequestModel> action)
        {
            _onRequestFinish -= action;
        }
        public void RaiseOnRequestFinish(IPopupRequestModel model)
        {
            // Same null guard as RaiseOnRequestStart.
            if (_onRequestFinish != null)
            {
                _onRequestFinish(model);
            }
        }

        public void SubscribeOnPush(Action<IPopupController> action)
        {
            _onPush += action;
        }
        public void UnsubscribeOnPush(Action<IPopupController> action)
        {
            _onPush -= action;
        }
        public void RaiseOnPushed(IPopupController pushed)
        {
            // Same null guard as RaiseOnRequestStart.
            if (_onPush != null)
            {
                _onPush(pushed);
            }
        }
    }
}
