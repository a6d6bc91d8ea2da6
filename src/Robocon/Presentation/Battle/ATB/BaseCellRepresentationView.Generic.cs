/*
 * Cell representation views on a UIBehaviour type accept a model only when the base check passes
 * and the model is not empty.
 */
using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public abstract class BaseCellRepresentationView<V> : SingleEventView<V, CellRepresentationModel> where V : UIBehaviour
    {
        protected override bool CheckModel(CellRepresentationModel model)
        {
            if (!base.CheckModel(model)) { return false; }
            if (model.IsEmpty) { return false; }
            return true;
        }
    }
}
