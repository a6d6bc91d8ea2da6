/*
 * Serializable UnityEvent that carries a GameObject, so listeners wired in the inspector receive
 * one.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.MVP.Common
{
    [Serializable]
    public class GameObjectUnityEvent : UnityEvent<GameObject>
    {

    }
}
