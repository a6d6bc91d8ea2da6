/*
 * Serializable pair of an AudioMixerSnapshot and a float transition time, so both can be set
 * together in the Unity inspector.
 */
using System;
using UnityEngine.Audio;

namespace BridaFen.Robocon.App.Audio {
    [Serializable]
    public class MixerState {
        public AudioMixerSnapshot snapshot;
        public float transitionTime;
    }
}
