using System.Linq;
using BridaFen.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Takes the robot that GamerRobotAIEquippedPopupTriggerController hands it, and shows it with the
	/// AI chips of the master data, one a slot in id order, each with how many the gamer holds; a slot's
	/// AIButtonController fits a held chip to the robot or opens the chip's detail.
	/// </summary>
	public class AIEquippedPopupController : BasePopupController<GamerRobot>
	{
		[SerializeField] private GamerRobotModel _robotModel;
		[SerializeField] private AIModel[] _chips;

		public override void Initialize()
		{
			_robotModel.SetModel(_modelData);
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			AIChip[] chips = SuperNovaModelManager.Instance.Get<MasterData>().AIChip.Values.OrderBy(chip => chip.Id).ToArray();
			for (int i = 0; i < _chips.Length && i < chips.Length; i++)
			{
				_chips[i].SetModel(chips[i], gamer);
			}
		}
	}
}
