/*
 * Effect bound to a Camera and a tracked target, set up with an optional destroy callback.
 */
using System;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.FX
{

    public interface ICameraFX : IDisposable, IFX
    {

        void Setup(object model, ITrackable target, Camera camera, Action destroyAction = null);
    }
}
