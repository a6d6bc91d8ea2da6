/*
 * Shows or hides the target objects whenever either the robot body model or the core module model
 * changes. With both models bound, targets are shown if either holds data. With one bound, that
 * one decides; with none bound, targets are hidden.
 */
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RobotBodyCoreModuleStatsViewController : MonoEventController<RobotBodyModel, CoreModuleModel>
	{
		[SerializeField] private GameObject[] _targets;

		protected override void OnModelUpdate (CoreModuleModel model) {
			CheckStatObjects ();
		}

		protected override void OnModelUpdate (RobotBodyModel model) {
			CheckStatObjects ();
		}

		private void CheckStatObjects () {
			if( _model != null && _model2 != null ) {
				bool isActive = !_model.IsEmpty || !_model2.IsEmpty;
				GameObjectUtility.SetActive ( _targets, isActive );
			} else if( _model != null ) {
				GameObjectUtility.SetActive ( _targets, !_model.IsEmpty );
			} else if( _model2 != null ) {
				GameObjectUtility.SetActive ( _targets, !_model2.IsEmpty );
			} else {
				GameObjectUtility.SetActive ( _targets, false );
			}
		}
	}
}
