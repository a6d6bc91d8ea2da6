/*
 * Sound effect set up on an AudioMixerGroup at a position, with an optional target and destroy
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace BridaFen.Robocon.Domain.Battle.FX
{

    public interface ISFX : IDisposable, IFX
    {

        void Setup(AudioMixerGroup channel, object model, Vector3 position, ITrackable target = null, Action destroyAction = null);
    }
}
