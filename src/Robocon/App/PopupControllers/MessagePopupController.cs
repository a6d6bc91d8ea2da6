/*
 * Drives a generic message popup whose buttons are named actions in the request data. A pressed
 * button name is looked up and its action run, optionally followed by closing. Closing runs the
 * request's OnClose callback first when data is present.
 */
using System;
using UnityEngine;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class MessagePopupController : BasePopupController<MessagePopupRequestData>
	{
		[SerializeField] private  MessagePopupModel _model;

        public override void Initialize()
        {
            _model.SetModel(_modelData);
        }

		/// <summary>
		/// An unknown name, an empty model or a missing button map is ignored silently. The action
		/// runs before any close.
		/// </summary>
		public void OnButtonPressed(string name)
		{
			if (_model.IsEmpty)
			{
				return;
			}
			if (_model.Data.Buttons == null)
			{
				return;
			}
			if (!_model.Data.Buttons.ContainsKey(name))
			{
				return;
			}
			Action value = _model.Data.Buttons[name];
			if (value != null)
			{
				value();
			}
			if (_model.Data.CloseOnAnyAction)
			{
				Close();
			}
		}

		public override void Close()
		{
			if (!_model.IsEmpty && _model.Data.OnClose != null)
			{
				_model.Data.OnClose();
			}
			base.Close();
		}

		public override void HandleBackButton(out bool handled)
		{
			// 無効化する
			handled = true;
			// HideCloseButton 指定かつボタンが1つならそれを実行
			if (_modelData.HideCloseButton)
			{
				// With the close button hidden, back acts only when exactly one button exists, by
				// pressing it; with several buttons, back does nothing.
				if (_modelData.Buttons.Count > 0)
				{
					var keys = new System.Collections.Generic.List<string>(_modelData.Buttons.Keys);
					if (keys != null && keys.Count == 1)
					{
						OnButtonPressed(keys[0]);
					}
				}
				return;
			}
			Close();
		}
	}
}
