/*
 * When the model is checked, builds one button per key of the popup's Buttons dictionary, labelled
 * with the key in upper case. A click reports the key to MessagePopupController.OnButtonPressed.
 * Without a controller, a click sends a Close message upwards instead. A null Data or Buttons
 * hides the button container; an empty dictionary shows the container with no buttons.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.PopupControllers;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup
{
    public class MessagePopupButtonsView : SingleEventView<MessagePopupModel>
    {
        [SerializeField]
        private MessagePopupController _controller;
        [SerializeField]
        private GameObject _buttonPrefab;
        [SerializeField]
        private GameObject _buttonContainer;

        protected override void OnAllChecked(MessagePopupModel model)
        {
            if (_buttonContainer == null)
            {
                Debug.LogErrorFormat("Button Container is not set");
                return;
            }
            
            if (model.Data == null)
            {
                _buttonContainer.SetActive(false);
                return;
            }

            if (model.Data.Buttons == null)
            {
                _buttonContainer.SetActive(false);
                return;
            }
            _buttonContainer.SetActive(true);
            var names = model.Data.Buttons.Keys;
            // Buttons appear in the dictionary's enumeration order, and each one is named after
            // its key.
            foreach (var name in names)
            {
                InstantiateButton(name);
            }
        }

        private void InstantiateButton(string name)
        {
            if (_buttonPrefab == null)
            {
                Debug.LogErrorFormat("Prefab not set");
                return;
            }

            var instance = Instantiate(_buttonPrefab);
            TransformUtility.SetParentUI(_buttonContainer.transform, instance.transform);
            instance.name = name;

            var text = instance.FindComponentBottom<Text>();
            if (text != null)
            {
                text.text = name.ToUpper();
            }

            var button = instance.FindComponentBottom<Button>();
            // A prefab without a Button still gets placed and labelled but reacts to no clicks.
            if (button == null)
            {
                return;
            }

            if (_controller == null)
            {
                Debug.LogErrorFormat("Popup controller is not set. Buttons will try to send messages instead");
                // The closure captures name and this view's game object, so each button logs its
                // own key and the Close message starts from this view.
                button.onClick.AddListener(() =>
                {
                    Debug.LogWarningFormat("Trying to send Close message Button[{0}]", name);
                    gameObject.SendMessageUpwards("Close", SendMessageOptions.DontRequireReceiver);
                });
                return;
            }
            button.onClick.AddListener(() =>
            {
                // Only the key is passed on; the action stored for it in Buttons is not invoked
                // here.
                _controller.OnButtonPressed(name);
            });
        }
    }
}
