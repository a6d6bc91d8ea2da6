/*
 * Passes when the scene controller's current scene name equals the name in Param, ignoring case by
 * lowering both sides.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class SpecificCurrentSceneCondition : BaseTutorialCondition
    {
        private string _givenScene;

        public SpecificCurrentSceneCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            // Lowered once here, so each check only has to lower the current scene name.
            _givenScene = _model.Param.ToLower();
        }

        public override ConditionType Type
        {
            get { return ConditionType.SpecificScene; }
        }

        public override bool IsConditionMet()
        {
            // With no Param, _givenScene stays null and never equals a lowered scene name.
            var lastScene = SingletonUnit<SceneSystemController>.instance.CurrentScene.ToLower();
            return string.Equals(lastScene, _givenScene);
        }
    }
}
