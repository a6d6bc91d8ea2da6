/*
 * Tutorial check that passes while the popup system reports no current popup, meaning its
 * CurrentPopup name is null or empty. Param is not read.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using BridaFen.Common;
	using BridaFen.Common.Singleton;
	using BridaFen.MVP.Popups;
	using ThriftMasterData;
	using UnityEngine;

	public class NoPopupOnScreenCondition : BaseTutorialCondition {
		public NoPopupOnScreenCondition(TutorialCondition model) {
			SetModel(model);
		}

		public override ConditionType Type {
			get { return ConditionType.NoPopupOnScreen; }
		}

		public override bool isConditionMet() {
			string currentPopup = SingletonUnit<PopupSystemController>.instance.CurrentPopup;
			return string.IsNullOrEmpty(currentPopup);
		}
	}
}
