/*
 * Defines two abstract reward view bases, with and without a typed UI component, that require a
 * reward on top of the base check. It also defines two concrete views: one tints a background by
 * reward grade and one shows the reward quantity.
 */
using BridaFen.MVP.Common;
using Const = BridaFen.Robocon.Domain.Model.Const;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseRewardView<T> : SingleEventView<T, RewardModel> where T : UIBehaviour {
		#region Member Variables
		#endregion

		#region Accessors and Mutators
		#endregion

		#region Public functions

		#endregion

		#region Private Helper Functions

		protected override bool CheckModel(RewardModel model) {
			if(!base.CheckModel(model)) {
				return false;
			}

			if(model.Reward == null) {
				return false;
			}

			return true;
		}

		#endregion

	}

	public abstract class BaseRewardView : SingleEventView<RewardModel> {
		#region Member Variables

		#endregion

		#region Accessors and Mutators
		#endregion

		#region Public functions

		#endregion

		#region Private Helper Functions

		protected override bool CheckModel(RewardModel model) {
			if(!base.CheckModel(model)) {
				return false;
			}

			if(model.Reward == null) {
				return false;
			}

			return true;
		}

		#endregion

	}

	public class RewardColorView : BaseRewardView {
		[SerializeField] private Image _bg = null;

		protected override void OnAllChecked(RewardModel model) {
			int grade = model.Reward.Grade;
			// The colour for each grade comes from Const.GetGradeColor, not from this view.
			_bg.color = Const.GetGradeColor(grade);
		}
	}


	public class RewardQuantityView : BaseRewardView<Text> {

		[SerializeField] private string _currencyFormat = null;
		[SerializeField] private string _itemsFormat = "{0}";

		protected override void OnAllChecked(RewardModel model) {
			// Quantity fills the {0} slot of _itemsFormat; with the default format, a quantity of
			// 5 shows as "5".
			_uiComponent.text = string.Format(_itemsFormat, model.Reward.Quantity);
		}
	}
}
