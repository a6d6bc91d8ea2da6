/*
 * Writes a robot's HP into a Text and adds the pilot's HP bonus when there is one. A pilot HP of 0
 * shows the robot value alone. Otherwise the combo or flat format is chosen by IsComboHp, and each
 * gets its own fixed colour for the bonus. Stats of another kind leave the text unchanged.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class FilteredStatsRobotPilotHPView : BaseFilteredStatsView<Text>
	{
		[SerializeField]
		private string _format = "{0:n0}";

		/// <summary>
		/// {1:+#;-#;0} prints the bonus with its sign: robotHp 1500 and pilotHP 120 give "1,500
		/// +120" inside the colour tag.
		/// </summary>
		[SerializeField]
		private string _formatCombo = "{0:n0}<color={2}> {1:+#;-#;0}</color>";

		[SerializeField]
		private string _formatFlat = "{0:n0}<color={2}> {1:+#;-#;0}</color>";

		protected override void OnAllChecked(FilteredStatsModel model)
		{
			RobotPlusPilotStats robotPlusPilotStats = model.Stats as RobotPlusPilotStats;
			if (robotPlusPilotStats == null)
			{
				return;
			}
			if (robotPlusPilotStats.pilotHP == 0)
			{
				this._uiComponent.text = string.Format(this._format, robotPlusPilotStats.robotHp);
			}
			else if (robotPlusPilotStats.IsComboHp)
			{
				this._uiComponent.text = string.Format(this._formatCombo, robotPlusPilotStats.robotHp, robotPlusPilotStats.pilotHP, "#B09C3DFF");
			}
			else
			{
				this._uiComponent.text = string.Format(this._formatFlat, robotPlusPilotStats.robotHp, robotPlusPilotStats.pilotHP, "#3E85CDFF");
			}
		}

		protected override void OnModelNotChecked(FilteredStatsModel model)
		{
			// A string argument ignores the n0 specifier, so the dash is printed as is.
			this._uiComponent.text = string.Format(this._format, "-");
		}
	}
}
