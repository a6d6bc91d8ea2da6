/*
 * Holds one DebugBattle setup inside a ScriptableObject, so it can be saved as a Unity asset.
 */
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    public class DebugBattleHolder : ScriptableObject
    {
        public DebugBattle battle = null;

        public DebugBattleHolder()
        {

        }
    }
}
