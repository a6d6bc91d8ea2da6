/*
 * The subscription side of the popup events. Callers add and remove handlers for a popup request
 * starting, a request finishing, and a popup controller being pushed.
 */
using System;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.MVP.Popups
{
    public interface IPopupEventController
    {
        void SubscribeOnRequestStart(Action<IPopupRequestModel> action);
        void UnsubscribeOnRequestStart(Action<IPopupRequestModel> action);
        void SubscribeOnRequestFinish(Action<IPopupRequestModel> action);
        void UnsubscribeOnRequestFinish(Action<IPopupRequestModel> action);
        void SubscribeOnPush(Action<IPopupController> action);
        void UnsubscribeOnPush(Action<IPopupController> action);
    }
}
