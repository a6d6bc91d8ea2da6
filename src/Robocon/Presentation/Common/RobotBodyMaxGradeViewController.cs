/*
 * Enables interaction only when the bound robot body is present and already at its maximum grade.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RobotBodyMaxGradeViewController : EnableInteractiveController<RobotBodyModel> {

		protected override bool IsConditionMet (RobotBodyModel model){
			return model != null && model.Body != null && model.Body.IsMaxGrade;
		}
	}
}
