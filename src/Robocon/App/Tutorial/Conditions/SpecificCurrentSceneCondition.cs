/*
 * Tutorial check that the scene system's current scene matches the scene name in Param, ignoring
 * letter case by lower-casing both names.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using BridaFen.Common;
	using BridaFen.Common.Singleton;
	using BridaFen.MVP.Scenes;
	using ThriftMasterData;
	using UnityEngine;

	public class SpecificCurrentSceneCondition : BaseTutorialCondition {
		private string _givenScene;

		public SpecificCurrentSceneCondition(ThriftMasterData.TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			// This stays null for an empty Param, so no non-null scene name matches it.
			_givenScene = _model.Param.ToLower();
		}

		public override ConditionType Type {
			get { return ConditionType.SpecificScene; }
		}

		public override bool isConditionMet() {
			string scene = SingletonUnit<SceneSystemController>.instance.CurrentScene.ToLower();
			return string.Equals(scene, _givenScene);
		}
	}
}
