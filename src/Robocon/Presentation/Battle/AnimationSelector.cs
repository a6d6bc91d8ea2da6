/*
 * Maps a name to an inspector-configured Entry of trigger names, done-event name and timeout, and
 * falls back to a default entry when the name is unknown. Awake builds a case-insensitive index
 * once, so Select only finds entries after Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class AnimationSelector : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public string name = "default";
            public string playTrigger = "Play";
            public string stopTrigger = "Stop";
            public string doneEvent = "Done";
            public float doneEventTimeout = 2.0f;
        }

        [SerializeField] private string _defaultEntryName = "default";
        private Entry _defaultEntry;

        [SerializeField] private Entry[] _entries;
        private Dictionary<string, Entry> _entryIndex;


        private void Awake()
        {
            if (_entries == null || _entries.Length == 0)
            {
                _entryIndex = null;
                _defaultEntry = null;
            }
            else
            {
                // Keys compare with InvariantCultureIgnoreCase, so "Default" and "default" are the
                // same key. Add throws when two entries differ only in case or when an entry has a
                // null name.
                _entryIndex = new Dictionary<string, Entry>(_entries.Length, StringComparer.InvariantCultureIgnoreCase);
                foreach (var entry in _entries)
                {
                    _entryIndex.Add(entry.name, entry);
                }

                // If _defaultEntryName matches no entry, _defaultEntry stays null.
                _entryIndex.TryGetValue(_defaultEntryName, out _defaultEntry);
            }
        }

        public Entry Select(string name)
        {
            // A null name, an unknown name or an empty entry list all yield the default entry,
            // which may itself be null.
            return _entryIndex != null && name != null && _entryIndex.TryGetValue(name, out var entry)
                ? entry
                : _defaultEntry;
        }
    }
}
