/*
 * Keeps a count model in step with how many copies of a core sub-module the gamer owns. The count
 * is worked out again when either the gamer model or the sub-module model changes, and nothing
 * happens until both hold data.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GamerCoreSubModuleCountController : MonoEventController<GamerModel, CoreSubModuleModel>
	{
		[SerializeField]
		private GamerObjectCountModel _countModel;

		protected override void OnModelUpdate(CoreSubModuleModel model)
		{
			this.UpdateCount();
		}

		protected override void OnModelUpdate(GamerModel model)
		{
			this.UpdateCount();
		}

		private void UpdateCount()
		{
			if (this._model == null)
			{
				return;
			}
			if (this._model.Gamer == null)
			{
				return;
			}
			if (this._model2 == null)
			{
				return;
			}
			if (this._model2.CoreSubmodule == null)
			{
				return;
			}
			if (this._countModel == null)
			{
				return;
			}
			Gamer gamer = this._model.Gamer;
			// The id is turned into a string key for CoreSubModules, so id 7 looks up "7". An
			// absent key gives a count of 0.
			string key = this._model2.CoreSubmodule.Id.ToString();
			if (gamer.CoreSubModules.ContainsKey(key))
			{
				this._countModel.SetCount(gamer.CoreSubModules[key]);
			}
			else
			{
				this._countModel.SetCount(0);
			}
		}
	}
}
