/*
 * Provides two abstract region view bases, with and without a typed UI component, that add a
 * region null check on top of the base check. It also provides a text view that shows a region's
 * world name and, where present, its region name.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseRegionView : SingleEventView<RegionModel> {

		#region Member Variables

		#endregion

		#region Accessors and Mutators

		#endregion

		#region Public functions
		#endregion

		#region Private Helper Functions

		protected override bool CheckModel(RegionModel model) {
			// The base check runs first, so a region view never reads Region on a model the base
			// rejects.
			if(!base.CheckModel(model)) {
				return false;
			}
			if(model.Region == null) {
				return false;
			}

			return true;
		}

		#endregion

	}

	public abstract class BaseRegionView<V> : SingleEventView<V, RegionModel> where V : UIBehaviour {

		#region Member Variables

		#endregion

		#region Accessors and Mutators

		#endregion

		#region Public functions
		#endregion

		#region Private Helper Functions

		protected override bool CheckModel(RegionModel model) {
			if(!base.CheckModel(model)) {
				return false;
			}
			if(model.Region == null) {
				return false;
			}

			return true;
		}

		#endregion

	}

	public class RegionNameDificultyView : BaseRegionView<Text> {

		[SerializeField] private string _formatName = null;
		[SerializeField] private string _formatDificulty = null;

		protected override void OnAllChecked(RegionModel model) {
			MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
			World world = md.World[model.Region.WorldId];
			string text = string.Format(_formatName, world.Name);
			// A region name of "-" means no suffix, so such a region shows only the formatted
			// world name; any other name is appended after it.
			if(model.Region.RegionName != "-") {
				text += string.Format(_formatDificulty, model.Region.RegionName);
			}
			_uiComponent.text = text;
		}
	}
}
