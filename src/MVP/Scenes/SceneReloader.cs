/*
 * Forwards a reload request to the SceneSystemController singleton without tracking the result.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

namespace BridaFen.MVP.Scenes
{
    public class SceneReloader : MonoBehaviour
    {
        public void Reload()
        {
            SingletonUnit<SceneSystemController>.instance.Reload();
        }
    }
}
