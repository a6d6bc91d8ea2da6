/*
 * Single-model validation bases for participant views, one bound to a typed UI component V and one
 * without it. Each accepts a BattleParticipantModel only when the base check passes and a
 * Participant is set, and the participant views that follow read model.Participant in OnAllChecked
 * without a null test.
 */
using UnityEngine.EventSystems;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseBattleParticipantView : SingleEventView<BattleParticipantModel>
    {
        protected BaseBattleParticipantView()
        {
        }

        protected override bool CheckModel(BattleParticipantModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            if (model.Participant == null)
            {
                return false;
            }
            return true;
        }
    }

    public abstract class BaseBattleParticipantView<V> : SingleEventView<V, BattleParticipantModel> where V: UIBehaviour
    {
        protected BaseBattleParticipantView()
        {
        }

        protected override bool CheckModel(BattleParticipantModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            if (model.Participant == null)
            {
                return false;
            }
            return true;
        }
    }
}
