/*
 * Tutorial check that the gamer owns at least a configured count of one core module, read from the
 * gamer's CoreModules on each call.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughCoreModuleCondition : BaseTutorialCondition {
		private string _moduleId;
		private int _quantity;

		public EnoughCoreModuleCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			string[] parameters = CleanArray(_model.Param);
			// Param must yield at least two entries, the module id then the count; extra entries
			// are ignored.
			if (parameters.Length < 2) { return; }

			_moduleId = parameters[0];
			_quantity = ConvertToInt(parameters[1]);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughCoreModule; }
		}
		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			// A module missing from CoreModules fails the check instead of counting as zero.
			if (!gamer.CoreModules.ContainsKey(_moduleId)) {
				return false;
			}

			return gamer.CoreModules[_moduleId] >= _quantity;
		}
	}
}
