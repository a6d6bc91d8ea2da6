/*
 * Shows newly unlocked stores one at a time from an array of store ids. Initialize closes at once
 * on null or empty data or a missing view. Each ShowNext looks up the next id in master data.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;


namespace BridaFen.Robocon.App.PopupControllers
{
	public class UnlockMarketCutInPopupController : BasePopupController<int[]>
	{
		[SerializeField]
		private StoreModel _currentModel;

		/// <summary>
		/// Starts at -1 so the first ShowNext shows index 0. With 2 ids, the third call reaches 2
		/// and closes.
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

			if (_modelData.Length == 0)
			{
				Debug.LogError("Expected Array data is null");
				Close();
				return;
			}

			if (_currentModel == null)
			{
				_currentModel = ComponentUtility.FindComponentBottom<StoreModel>(this, true);
				if (_currentModel == null)
				{
					Debug.LogError("Could not find StoreModel");
					Close();
					return;
				}
			}

			ShowNext();
		}

		public void ShowNext()
		{
			_currentIndex++;
			if (_currentIndex >= _modelData.Length)
			{
				Close();
				return;
			}

			Store currentData = SuperNovaModelManager.Instance.Get<MasterData>().Store[_modelData[_currentIndex]];
			_currentModel.SetModel(currentData);
		}
	}
}
