/*
 * Exposes a public array of team spawn transforms on a scene object; it has no behaviour of its
 * own.
 */
using BridaFen.Robocon.Domain.Battle;
using System;
using UnityEngine;
using BridaFen.ABLib;
using Object = UnityEngine.Object;
using BridaFen.MVP;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.App.Common;

namespace BridaFen.Robocon.App
{
    public class Battlefield : MonoBehaviour
	{
        public Transform[] teamSpawnPoints;
    }
}
