// Engine stand-in: audio mixers keep their exposed parameters, groups and the snapshot last moved to;
// nothing is heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
        List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
        List<AudioMixerSnapshot> m_Snapshots = new List<AudioMixerSnapshot>();

        /// <summary>The snapshot last transitioned to (state only).</summary>
        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public bool SetFloat(string name, float value) { m_Parameters[name] = value; return true; }

        public bool GetFloat(string name, out float value) { return m_Parameters.TryGetValue(name, out value); }

        /// <summary>The snapshot of that name, made on first use (mixers are not authored here).</summary>
        public AudioMixerSnapshot FindSnapshot(string name)
        {
            var snapshot = m_Snapshots.FirstOrDefault(s => s.name == name);
            if (snapshot == null)
            {
                snapshot = new AudioMixerSnapshot { name = name, audioMixer = this };
                m_Snapshots.Add(snapshot);
            }
            return snapshot;
        }

        /// <summary>Groups whose path ("Master/Music") contains the given path, as Unity matches them.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (!m_Groups.Any(g => g.name == "Master"))
                m_Groups.Add(new AudioMixerGroup { name = "Master", audioMixer = this });
            var last = (subPath ?? "").Split('/').Last();
            if (last.Length > 0 && !m_Groups.Any(g => g.name == last))
                m_Groups.Add(new AudioMixerGroup { name = last, audioMixer = this });
            return m_Groups.Where(g => string.IsNullOrEmpty(subPath) || subPath.Split('/').Contains(g.name)).ToArray();
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }

        public void TransitionTo(float timeToReach)
        {
            if (audioMixer != null) audioMixer.currentSnapshot = this;
        }
    }
}
