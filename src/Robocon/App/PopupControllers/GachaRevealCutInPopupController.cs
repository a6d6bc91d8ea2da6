/*
 * Reveals gacha results one at a time in a cut-in popup. Initialize checks the request data, its
 * results array and the view model, logging an error and closing if any is missing, then shows the
 * first result. Each ShowNext call moves to the next result. Past the last one, it pushes the
 * gacha result scene with the same request data and closes the popup.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.GachaResultPopup;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class GachaRevealCutInPopupController : BasePopupController<GachaResultRequestData>
    {
        [SerializeField]
        ServerGachaResultModel _currentModel;

        /// <summary>
        /// Starts at -1 so that the ShowNext call inside Initialize shows result 0.
        /// </summary>
        private int _currentIndex = -1;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Debug.LogError("Expected data is null");
                Close();
                return;
            }

            if (_modelData.Results == null)
            {
                Debug.LogError("Expected Array data is null");
                Close();
                return;
            }

            if (_currentModel == null)
            {
                _currentModel = ComponentUtility.FindComponentBottom<ServerGachaResultModel>(this);
                if (_currentModel == null)
                {
                    Debug.LogError("Could not find ServerGachaResultModel");
                    Close();
                    return;
                }
            }

            ShowNext();
        }

        // You can wire this up to a UI button
        public void ShowNext()
        {
            _currentIndex++;

            ServerGachaResult[] results = _modelData.Results;
            // For example, with 3 results the fourth call reaches index 3 and switches to the
            // result scene.
            if (_currentIndex >= results.Length)
            {
                SceneSystemController scene = SingletonUnit<SceneSystemController>.instance;
                scene.Push(new SceneRequestModel<GachaResultRequestData>("GachaResultScene", SceneRequestType.Push, _modelData));
                Close();
                return;
            }
            _currentModel.SetModel(null);
            _currentModel.SetModel(results[_currentIndex]);
        }
    }
}
