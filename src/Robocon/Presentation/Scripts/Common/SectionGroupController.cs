using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.Common {
    /// <summary>
    /// Keeps one section of a group selected: selecting a section deselects the others. It
    /// remembers the last section selected.
    /// </summary>
    public class SectionGroupController : MonoBehaviour {
        [SerializeField]
        private List<SectionModel> _sections;

        [SerializeField]
        private int _lastSelectedIndex;

        private bool _selecting;

        public int LastSelectedIndex {
            get {
                return _lastSelectedIndex;
            }
        }

        private void Awake() {
            if (_sections == null) {
                _sections = new List<SectionModel>();
            }
            foreach (SectionModel section in _sections) {
                if (section != null) {
                    section.Subscribe(OnSectionChanged);
                }
            }
        }

        private void OnDestroy() {
            foreach (SectionModel section in _sections) {
                if (section != null) {
                    section.Unsubscribe(OnSectionChanged);
                }
            }
        }

        /// <summary>
        /// Selects the section at index and deselects the others; an index out of range does
        /// nothing.
        /// </summary>
        public void Select(int index) {
            if (index < 0 || index >= _sections.Count) {
                return;
            }

            _selecting = true;
            for (int i = 0; i < _sections.Count; i++) {
                if (_sections[i] != null && i != index) {
                    _sections[i].Selected = false;
                }
            }
            _selecting = false;

            _lastSelectedIndex = index;
            if (_sections[index] != null) {
                _sections[index].Selected = true;
            }
        }

        /// <summary>
        /// Deselects every section; the last selected index is kept.
        /// </summary>
        public void UnselectAll() {
            _selecting = true;
            foreach (SectionModel section in _sections) {
                if (section != null) {
                    section.Selected = false;
                }
            }
            _selecting = false;
        }

        /// <summary>
        /// A section selected from its own button makes the group deselect the others.
        /// </summary>
        private void OnSectionChanged(SectionModel section) {
            if (_selecting || section == null || !section.Selected) {
                return;
            }
            int index = _sections.IndexOf(section);
            if (index >= 0) {
                Select(index);
            }
        }
    }
}
