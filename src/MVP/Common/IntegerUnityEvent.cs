using System;

using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.MVP.Common
{
    [Serializable]
    public class IntegerUnityEvent : UnityEvent<int>
    {

    }
}
