/*
 * Keeps a count model in step with how many copies of a core module the gamer owns. The count is
 * worked out again whenever either the gamer model or the core module model changes, and only once
 * both are set.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GamerCoreModuleCountController : MonoEventController<GamerModel, CoreModuleModel>
	{
		[SerializeField]
		private GamerObjectCountModel _countModel;

		protected override void OnModelUpdate(CoreModuleModel model)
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
			if (this._model2.CoreModule == null)
			{
				return;
			}
			if (this._countModel == null)
			{
				return;
			}
			Gamer gamer = this._model.Gamer;
			// The gamer's map is keyed by the id as a string, so id 12 is looked up as "12". A
			// missing key counts as 0.
			string key = this._model2.CoreModule.Id.ToString();
			if (gamer.CoreModules.ContainsKey(key))
			{
				this._countModel.SetCount(gamer.CoreModules[key]);
			}
			else
			{
				this._countModel.SetCount(0);
			}
		}
	}
}
