/*
 * Writes the cell's coordinates, wrapped in square brackets, into a UI Text label each time the
 * model passes its checks.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using global::UnityEngine;
    using global::UnityEngine.UI;


    public class CellRepresentationLabelView : BaseCellRepresentationView
    {
        [SerializeField] Text cellLabel;

        protected override void OnAllChecked(CellRepresentationModel model)
        {
            cellLabel.text = string.Format("[{0}]", model.Cell.Coordinates);
        }
    }
}
