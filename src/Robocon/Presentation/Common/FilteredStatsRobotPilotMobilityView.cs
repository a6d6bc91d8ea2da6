/*
 * Shows a robot's mobility in a Text and appends the pilot's mobility bonus in a coloured tag.
 * With no pilot bonus only the robot value appears. IsComboMobility picks between the combo format
 * with its gold colour and the flat format with its blue colour. Non robot-plus-pilot stats are
 * ignored.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class FilteredStatsRobotPilotMobilityView : BaseFilteredStatsView<Text>
	{
		[SerializeField]
		private string _format = "{0:n0}";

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
			// A bonus of 0 would print as a bare "0" through the signed pattern, so the plain
			// format is used instead.
			if (robotPlusPilotStats.pilotMobility == 0)
			{
				this._uiComponent.text = string.Format(this._format, robotPlusPilotStats.robotMobility);
			}
			else if (robotPlusPilotStats.IsComboMobility)
			{
				this._uiComponent.text = string.Format(this._formatCombo, robotPlusPilotStats.robotMobility, robotPlusPilotStats.pilotMobility, "#B09C3DFF");
			}
			else
			{
				this._uiComponent.text = string.Format(this._formatFlat, robotPlusPilotStats.robotMobility, robotPlusPilotStats.pilotMobility, "#3E85CDFF");
			}
		}

		protected override void OnModelNotChecked(FilteredStatsModel model)
		{
			// When the model fails its check, the dash passes through {0:n0} untouched.
			this._uiComponent.text = string.Format(this._format, "-");
		}
	}
}
