/*
 * Maps names to AudioClips assigned in the inspector, building a case-insensitive dictionary in
 * Awake so Get can look clips up by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace BridaFen.Robocon.App.Audio
{
	public class AudioClipRepository : MonoBehaviour
	{
		[Serializable]
		private class Entry
		{
			public string name;

			public AudioClip clip;
		}

		[SerializeField]
		private AudioClipRepository.Entry[] _entries;

		private Dictionary<string, AudioClipRepository.Entry> _entryIndex;

		private void Awake()
		{
			// Because the comparer ignores case, "Hit" and "hit" find the same entry but also
			// count as a duplicate key, which makes Add throw during Awake.
			this._entryIndex = new Dictionary<string, AudioClipRepository.Entry>(this._entries.Length, StringComparer.InvariantCultureIgnoreCase);
			AudioClipRepository.Entry[] entries = this._entries;
			foreach (AudioClipRepository.Entry entry in entries)
			{
				this._entryIndex.Add(entry.name, entry);
			}
		}

		/// <summary>
		/// Returns null for a null name or a name with no entry; relies on Awake having built the
		/// index.
		/// </summary>
		public AudioClip Get(string name)
		{
			if (name == null)
			{
				return null;
			}
			AudioClipRepository.Entry entry;
			if (!this._entryIndex.TryGetValue(name, out entry))
			{
				return null;
			}
			return entry.clip;
		}
	}
}
