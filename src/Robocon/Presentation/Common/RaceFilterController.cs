/*
 * Button handlers that set the shared race filter model, either to null for no filter or to the
 * master-data race for human, cyborg or psychic.
 */
using BridaFen.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RaceFilterController : MonoBehaviour {
		
		[SerializeField]
		private RaceFilterModel _model = null;

		public void FilterByNone() {
			_model.SetModel(null);
		}

		public void FilterByHuman() {
			// The enum value, cast to int, is used directly as the key into the master-data race
			// table.
			Race race = SuperNovaModelManager.Instance.Get<MasterData>().Race[(int)Robocon.Domain.Model.Const.Race.HUMAN];
			_model.SetModel(race);
		}

		public void FilterByCyborg() {
			Race race = SuperNovaModelManager.Instance.Get<MasterData>().Race[(int)Robocon.Domain.Model.Const.Race.CYBORG];
			_model.SetModel(race);
		}

		public void FilterByPsychic() {
			Race race = SuperNovaModelManager.Instance.Get<MasterData>().Race[(int)Robocon.Domain.Model.Const.Race.PSYCHIC];
			_model.SetModel(race);
		}

	}
}
