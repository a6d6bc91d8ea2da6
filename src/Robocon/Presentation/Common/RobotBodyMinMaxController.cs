/*
 * Fills a min and a max robot body model with the first and last robots of the family of whichever
 * robot body or module changed. A null or empty family list logs an error and leaves both models
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class RobotBodyMinMaxController : MonoEventController<RobotBodyModel, RobotModuleModel> {

		[SerializeField] private RobotBodyModel _minModel = null;
		[SerializeField] private RobotBodyModel _maxModel = null;

		protected override void OnModelUpdate(RobotBodyModel model) {
			if(model == null) {
				return;
			}
			if(model.Body == null) {
				return;
			}
			UpdateMinMax(model.Body.FamilyId);
		}

		protected override void OnModelUpdate(RobotModuleModel model) {
			if(model == null) {
				return;
			}
			if(model.Part == null) {
				return;
			}
			UpdateMinMax(model.Part.FamilyId);
		}

		private void UpdateMinMax(int familyId) {
			MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
			 List<Robot> robots = md.GetRobotsByFamily(familyId);
			 if(robots == null) {
				 Debug.LogErrorFormat("Family List is null ID[{0}]", familyId);
				 return;
			 }

			 if(robots.Count <= 0) {
				 Debug.LogErrorFormat("Family List Count is zero ID[{0}]", familyId);
				 return;
			 }

			 // Which robot counts as min or max depends on the order GetRobotsByFamily returns;
			 // for a family of three robots, index 0 goes to min and index 2 goes to max.
			 _minModel.SetModel(robots[0]);
			 _maxModel.SetModel(robots[robots.Count - 1]);
		}
	}
}
