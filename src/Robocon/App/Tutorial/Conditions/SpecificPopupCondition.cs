/*
 * Tutorial check that the popup system's current popup matches the name in Param, with both names
 * lower-cased so case does not matter.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using BridaFen.Common;
	using BridaFen.Common.Singleton;
	using BridaFen.MVP.Popups;
	using ThriftMasterData;
	using UnityEngine;

	public class SpecificPopupCondition : BaseTutorialCondition {
		private string _givenScene;

		public SpecificPopupCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			_givenScene = _model.Param.ToLower();
		}

		public override ConditionType Type {
			get { return ConditionType.SpecificPopup; }
		}

		public override bool isConditionMet() {
			string popup = SingletonUnit<PopupSystemController>.instance.CurrentPopup;
			// With no popup on screen the check fails before lower-casing, so a null name is never
			// touched.
			if (string.IsNullOrEmpty(popup)) {
				return false;
			}

			return string.Equals(popup.ToLower(), _givenScene);
		}
	}
}
