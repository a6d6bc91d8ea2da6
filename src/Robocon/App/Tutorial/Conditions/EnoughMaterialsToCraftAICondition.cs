/*
 * Tutorial check that the gamer has the materials to craft one AI chip, whose id comes from Param.
 * The chip's master record is fetched from MasterData on each call, and the material test is left
 * to Gamer.HasEnoughMaterialsToCraft.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughMaterialsToCraftAICondition : BaseTutorialCondition {
		private int _aiChipId;

		public EnoughMaterialsToCraftAICondition(TutorialCondition model) {
			SetModel(model);

			_aiChipId = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughMaterialsToCraftAI; }
		}
		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			MasterData masterData = ModelManager.Instance.Get<MasterData>();
			if (masterData == null) {
				return false;
			}

			// An id absent from the AIChip master table fails the check.
			if (!masterData.AIChip.ContainsKey(_aiChipId)) {
				return false;
			}

			AIChip aiChipMaster = masterData.AIChip[_aiChipId];

			return gamer.HasEnoughMaterialsToCraft(aiChipMaster);
		}
	}
}
