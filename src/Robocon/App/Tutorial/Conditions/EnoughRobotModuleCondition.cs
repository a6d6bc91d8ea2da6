/*
 * Tutorial check that the gamer owns at least a configured count of one robot module, read from
 * the gamer's RobotModules.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughRobotModuleCondition : BaseTutorialCondition {
		private string _moduleID;
		private int _quantity;

		public EnoughRobotModuleCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			string[] parameters = CleanArray(_model.Param);
			// Param must yield the module id and the count as its first two entries; with fewer,
			// both stay unset.
			if (parameters.Length < 2) { return; }

			_moduleID = parameters[0];
			_quantity = ConvertToInt(parameters[1]);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughRobotModule; }
		}
		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			// An id with no entry fails even when the required count is 0.
			if (!gamer.RobotModules.ContainsKey(_moduleID)) {
				return false;
			}

			return gamer.RobotModules[_moduleID] >= _quantity;
		}
	}
}
