/*
 * A cell view with no visuals of its own: it does nothing when the model passes its checks.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using global::UnityEngine;

    public class CellRepresentationView : BaseCellRepresentationView
    {
        protected override void OnAllChecked(CellRepresentationModel model)
        {
        }
    }
}
