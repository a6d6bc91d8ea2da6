/*
 * Validation bases for views that bind both a battle participant model and a board model, in a
 * generic form for a typed UI component V and a plain form, with identical rules. Each CheckModel
 * overload first defers to the base check and then rejects a participant model with no Participant
 * or a board model with no Grid, so subclass code can read those values without testing for null.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Battle.ATB;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseBattleParticipantDualModelView<V> : DualEventView<V, BattleParticipantModel, BoardModel> where V: UIBehaviour {
        protected BaseBattleParticipantDualModelView()
        {
        }

        protected override bool CheckModel(BattleParticipantModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            if (model.Participant == null) {
                return false ;
            }
            return true;
        }

        protected override bool CheckModel(BoardModel model)
        {
            if (!base.CheckModel(model)) {
                return false ;
            }
            if (model.Grid == null) {
                return false ;
            }
            return true;
        }

    }
    public abstract class BaseBattleParticipantDualModelView : DualEventView<BattleParticipantModel, BoardModel> {
        protected BaseBattleParticipantDualModelView()
        {
        }

        /// <summary>
        /// The participant rule here is the same as in the generic class above, for views without a
        /// typed UI component.
        /// </summary>
        protected override bool CheckModel(BattleParticipantModel model)
        {
            if (!base.CheckModel(model)) {
                return false ;
            }
            if (model.Participant == null) {
                return false ;
            }
            return true;
        }

        protected override bool CheckModel(BoardModel model)
        {
            if (!base.CheckModel(model)) {
                return false ;
            }
            if (model.Grid == null) {
                return false ;
            }
            return true;
        }

    }

}
