using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.Common {
    /// <summary>
    /// Shows the section's panel while the section is selected.
    /// </summary>
    public class SectionView : MonoEventView<SectionModel> {
        [SerializeField]
        private GameObject _mainPanel;

        /// <summary>
        /// The panel can be set at run time (from a map that was just loaded); it is shown or
        /// hidden at once.
        /// </summary>
        public GameObject MainPanel {
            get {
                return _mainPanel;
            }
            set {
                _mainPanel = value;
                UpdateView();
            }
        }

        protected override void OnModelUpdate(SectionModel model) {
            if (_mainPanel == null || model == null) {
                return;
            }
            _mainPanel.SetActive(model.Selected);
        }
    }
}
