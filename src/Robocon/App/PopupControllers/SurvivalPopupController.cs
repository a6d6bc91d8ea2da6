/*
 * Lets the player pick a survival difficulty, either to set it or, when the bool data is true, to
 * reset at it. Each survival region from master data fills the next panel. Picking a panel calls
 * SurvivalService with that region's id and then closes.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Presentation.Scripts.PlayModeScene;
using System.Collections.Generic;
using BridaFen.Robocon.App.Services;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class SurvivalPopupController : BasePopupController<bool>
	{
		[SerializeField]
		private Text _infoText;

		[SerializeField]
		private string _resetText;

		[SerializeField]
		private SurvivalRegionModel[] _panels;

		private bool forReset;

		public override void Initialize()
		{
			// The flag is kept in a field so SelectDifficulty can choose between reset and set
			// after Initialize.
			forReset = _modelData;

			if (forReset == true)
			{
				_infoText.text = _resetText;
			}

			MasterData master = SuperNovaModelManager.Instance.Get<MasterData>();
			Dictionary<int, SurvivalRegion> regions = master.SurvivalRegion;

			int index = 0;
			foreach (KeyValuePair<int, SurvivalRegion> entry in regions)
			{
				SurvivalRegion region = entry.Value;
				// Panels are filled in the dictionary's enumeration order, and _panels needs at
				// least as many entries as there are regions.
				SurvivalRegionModel model = _panels[index++];
				model.SetModel(region);
			}
		}

		public virtual void SelectDifficulty(SurvivalRegionModel model)
		{
			if (forReset == true)
			{
				Singleton<SurvivalService>.instance.Reset(model.Region.Id);
			}
			else
			{
				Singleton<SurvivalService>.instance.SetDifficulty(model.Region.Id);
			}
			
			Close();
		}
	}
}
