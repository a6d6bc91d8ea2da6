/*
 * Visual effect set up at a position and rotation, with an optional target, world and UI cameras,
 * a 2D flag and a destroy callback.
 */
using System;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.FX
{

    public interface IVFX : IDisposable, IFX
    {

        void Setup(object model, Vector3 position, Quaternion rotation, ITrackable target = null,
            Camera worldCamera = null, Camera uiCamera = null, bool is2D = false, Action destroyAction = null);
    }
}
