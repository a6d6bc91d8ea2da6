using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    /// <summary>
    /// Base for cell views; an empty cell model counts as unchecked.
    /// </summary>
    public abstract class BaseCellRepresentationView : SingleEventView<CellRepresentationModel>
    {
        /// <summary>
        /// Binds the view to the model (the board loader sets it when it builds the board).
        /// </summary>
        public void SetModel(CellRepresentationModel model)
        {
            Model = model;
        }

        protected override bool CheckModel(CellRepresentationModel model)
        {
            if (!base.CheckModel(model)) { return false; }
            if (model.IsEmpty) { return false; }
            return true;
        }
    }
}
