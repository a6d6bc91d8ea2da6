/*
 * Enables the XP boost button only when the gamer holds at least one boost item and the robot can
 * still gain XP. This is checked again whenever either the robot model or the item model changes.
 */
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GamerXPBoostButtonController : MonoEventController<GamerRobotModel, GamerItemModel>
	{
		[SerializeField]
		private Button _button;

		protected override void OnModelUpdate(GamerItemModel model)
		{
			this.CheckButton();
		}

		protected override void OnModelUpdate(GamerRobotModel model)
		{
			this.CheckButton();
		}

		private void CheckButton()
		{
			// If either model is missing, the button keeps its previous interactable state and is
			// not disabled.
			if (!this.CheckRobotModel())
			{
				return;
			}
			if (!this.CheckItemModel())
			{
				return;
			}
			bool flag = this._model2.Item.Quantity > 0;
			this._button.interactable = (flag && this._model.Robot.CanGainXP);
		}

		private bool CheckRobotModel()
		{
			return !(this._model == null) && this._model.Robot != null;
		}

		private bool CheckItemModel()
		{
			return !(this._model2 == null) && this._model2.Item != null;
		}
	}
}
