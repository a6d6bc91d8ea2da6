/*
 * Holds the request data for a message popup and raises the model event whenever that data is
 * replaced, so views subscribed to the model redraw. MessagePopupRequestData carries the title,
 * message, type, close behaviour and named button actions.
 */
using System;
using System.Collections.Generic;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup
{
    public class MessagePopupModel : MonoEventModel<MessagePopupModel>
    {
        private MessagePopupRequestData _model;

        /// <summary>
        /// Empty until SetModel has stored a non-null request.
        /// </summary>
        public override bool IsEmpty { get { return _model == null; } }
        
        public void SetModel(MessagePopupRequestData model)
        {
            _model = model;
            RaiseEvent(this);
        }

        public MessagePopupRequestData Data
        {
            get { return _model; }
        }
    }

    public class MessagePopupRequestData
    {
        public string Title;
        public string Message;
        public MessageType Type;
        
        public bool HideCloseButton;
        /// <summary>
        /// Defaults to true, unlike HideCloseButton, which starts false.
        /// </summary>
        public bool CloseOnAnyAction = true;
        public Dictionary<string, Action> Buttons;
        public Action OnClose;

        public MessagePopupRequestData()
        {
            // Both constructors create the dictionary, so Buttons is non-null unless it is later
            // assigned null.
            Buttons = new Dictionary<string, Action>();
        }

        public MessagePopupRequestData(MessageType type)
        {
            Buttons = new Dictionary<string, Action>();
            Type = type;
        }

        public void AddEmptyButton(string name)
        {
            // Dictionary.Add throws ArgumentException for a name already present, in both
            // AddEmptyButton and AddButton. A null action is allowed.
            Buttons.Add(name, null);
        }

        public void AddButton(string name, Action action)
        {
            Buttons.Add(name, action);
        }
    }
}
