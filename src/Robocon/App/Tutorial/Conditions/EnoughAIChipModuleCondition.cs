/*
 * Tutorial check that the gamer holds at least a configured count of one AI chip module. The
 * constructor parses the module id and count from Param once, and isConditionMet reads the gamer's
 * AiChipModules on each call.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughAIChipModuleCondition : BaseTutorialCondition {
		private string _moduleId;
		private int _quantity;

		public EnoughAIChipModuleCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			string[] parameters = CleanArray(_model.Param);
			// Param must yield at least two entries, the module id then the count; with fewer,
			// both fields keep their defaults.
			if (parameters.Length < 2) { return; }

			_moduleId = parameters[0];
			_quantity = ConvertToInt(parameters[1]);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughAIChipModule; }
		}
		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			if (!gamer.AiChipModules.ContainsKey(_moduleId)) {
				return false;
			}

			return gamer.AiChipModules[_moduleId] >= _quantity;
		}
	}
}
