/*
 * Serializable UnityEvent that carries a bool, so listeners wired in the inspector receive one.
 */
using System;
using UnityEngine.Events;

namespace BridaFen.MVP.Common
{
    [Serializable]
    public class BooleanUnityEvent : UnityEvent<bool>
    {

    }
}
