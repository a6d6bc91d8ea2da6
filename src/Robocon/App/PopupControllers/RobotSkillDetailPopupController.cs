/*
 * Fills a popup showing one robot skill. When the robot and skill views are not assigned, it looks
 * them up through ComponentUtility.FindComponentBottom. It then checks that the data model carries
 * both a robot and a skill. It shows or hides the upgrade panel by the model's CanUpgrade flag,
 * and finally hands the robot and the skill to their views.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.SkillDetailPopup;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class RobotSkillDetailPopupController : BasePopupController<RobotSkillDetailDataModel>
	{
		[SerializeField]
		private GamerRobotModel _robotModel;

		[SerializeField]
		private GamerRobotSkillModel _skillModel;

		[SerializeField]
		private GameObject _upgradePanel;

		public override void Initialize()
		{
			if (_robotModel == null)
			{
				_robotModel = ComponentUtility.FindComponentBottom<GamerRobotModel>(this, true);
			}

			if (_skillModel == null)
			{
				_skillModel = ComponentUtility.FindComponentBottom<GamerRobotSkillModel>(this, true);
			}

			// Each missing piece logs an error and returns before any view is filled, so the
			// upgrade panel also keeps whatever state it had.
			if (_modelData == null)
			{
				Debug.LogError("No data model given");
				return;
			}

			if (_modelData.Robot == null)
			{
				Debug.LogError("Null Gamer Robot");
				return;
			}

			if (_modelData.Skill == null)
			{
				Debug.LogError("Null Skill");
				return;
			}

			if (_upgradePanel != null)
			{
				_upgradePanel.SetActive(_modelData.CanUpgrade);
			}
			
			_robotModel.SetModel(_modelData.Robot);
			_skillModel.SetModel(_modelData.Skill);
		}

	}
}
