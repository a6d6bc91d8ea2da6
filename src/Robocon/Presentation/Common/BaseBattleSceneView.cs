using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of the battle scene; it draws once the scene's battle is set.
    /// </summary>
    public abstract class BaseBattleSceneView : SingleEventView<BattleSceneModel>
    {
        protected override bool CheckModel(BattleSceneModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.Battle != null;
        }
    }
}
