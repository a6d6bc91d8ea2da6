using UnityEngine;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.MVP.Popups.Base
{
    /// <summary>
    /// The controller on a popup prefab's root, set up by PopupSystemController.
    /// </summary>
    public interface IPopupController
    {
        void Initialize();
        void Close();
        void HandleBackButton(out bool handled);
        void SetRequestModel(IPopupRequestModel model);

        bool ExpectData { get; }
        string PopupName { get; }
        GameObject Root { get; }
    }
}
