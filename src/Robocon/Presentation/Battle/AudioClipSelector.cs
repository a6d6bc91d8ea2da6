/*
 * Holds a serialized list of audio clip entries and returns one by index, falling back to a
 * default entry whose index is set in the inspector and resolved in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class AudioClipSelector : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public AudioClip audioClip;
        }

        private Entry _defaultEntry;

        [SerializeField] private Entry[] _entries;
        public IEnumerable<Entry> Entries => _entries;

        [SerializeField] private int _defaultEntryIndex = -1;

        private void Awake()
        {
            // The initial index -1 leaves _defaultEntry null, so out-of-range selections return
            // null unless a valid default index is configured.
            if (_entries == null ||
                _defaultEntryIndex < 0 ||
                _defaultEntryIndex >= _entries.Length)
            {
                _defaultEntry = null;
            }
            else
            {
                _defaultEntry = _entries[_defaultEntryIndex];
            }
        }

        public Entry Select(int index)
        {
            // With three entries, Select(3) or Select(-1) returns the default entry, and Select(2)
            // returns the third entry.
            if (_entries == null ||
                index < 0 ||
                index >= _entries.Length)
            {
                return _defaultEntry;
            }

            return _entries[index];
        }
    }
}
