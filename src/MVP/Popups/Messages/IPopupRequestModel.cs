/*
 * What a popup request carries: name, optional data, blocker kind and close action.
 */
using System;

namespace BridaFen.MVP.Popups.Messages
{
    public interface IPopupRequestModel
    {
        string PopupName { get; }
        bool ContainsData { get; }
        object Data { get; }
        BlockerType Blocker { get; }
        Action OnClose { get; }
    }
}
