/*
 * Shows a URL string in its view, closing at once when the string is null or no UrlModel is found.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class UrlPopupController : BasePopupController<string>
	{
		[SerializeField]
		private UrlModel _currentModel;

		public override void Initialize()
		{
			if (_modelData == null)
			{
				Close();
				return;
			}

			// An assigned view is used as it is; the lookup runs only when the field is empty.
			if (_currentModel == null)
			{
				_currentModel = ComponentUtility.FindComponentBottom<UrlModel>(this, true);
				if (_currentModel == null)
				{
					Close();
					return;
				}
			}


			_currentModel.SetModel(_modelData);
		}
	}
}
