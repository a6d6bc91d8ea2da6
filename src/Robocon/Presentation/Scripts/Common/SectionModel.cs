using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Scripts.Common {
    /// <summary>
    /// One section (a tab) that is selected or not. A change tells the listeners and runs the
    /// inspector events, unless MuteUnityEvents is set.
    /// </summary>
    public class SectionModel : MonoEventModel<SectionModel> {
        [SerializeField]
        private bool _selected;

        [SerializeField]
        private UnityEvent _onSelected;

        [SerializeField]
        private UnityEvent _onDeselected;

        [SerializeField]
        private BooleanUnityEvent _onSelectionChanged;

        /// <summary>
        /// While set, a change of selection does not run the inspector events; listeners are
        /// still told.
        /// </summary>
        public bool MuteUnityEvents { get; set; }

        /// <summary>
        /// A section is never empty.
        /// </summary>
        public override bool IsEmpty {
            get {
                return false;
            }
        }

        /// <summary>
        /// Setting the value it already has does nothing.
        /// </summary>
        public bool Selected {
            get {
                return _selected;
            }
            set {
                if (_selected == value) {
                    return;
                }
                _selected = value;

                if (!MuteUnityEvents) {
                    UnityEvent selectionEvent = _selected ? _onSelected : _onDeselected;
                    if (selectionEvent != null) {
                        selectionEvent.Invoke();
                    }
                    if (_onSelectionChanged != null) {
                        _onSelectionChanged.Invoke(_selected);
                    }
                }

                RaiseEvent(this);
            }
        }

        public void ToggleSelect() {
            Selected = !Selected;
        }

        /// <summary>
        /// For a button of the section.
        /// </summary>
        public void Select() {
            Selected = true;
        }
    }
}
