/*
 * Debug toggle that sets named scene objects active or inactive. It resolves _targets on first use
 * and caches the resulting objects.
 */
using System.Linq;
using UnityEngine;
namespace BridaFen.Robocon.Presentation.Battle.DebugMenu
{
    public class GameObjectDebugToggle : MonoBehaviour
    {
        [SerializeField]
        private string[] _targets;
        private GameObject[] _targetGOs;
        public bool isFuzzy = false;
        public void Toggle(bool isOn)
        {
            // The lookup repeats only when the cache is null or empty. Fuzzy mode matches every
            // object whose name contains a target, so one target can match several objects. Both
            // lookups find only active objects, so the cache is what lets a later Toggle(true)
            // reach objects that are now inactive.
            if (_targetGOs == null || !(from GameObject gos in _targetGOs select gos).Any())
            {
                if (isFuzzy)
                {
                    var allGos = (GameObject[])FindObjectsOfType(typeof(GameObject));
                    _targetGOs = _targets.SelectMany(t => from go in allGos where go != null && go.name.Contains(t) select go).ToArray();
                }
                else
                {
                    _targetGOs = _targets.Select(t => GameObject.Find(t)).ToArray();
                }
            }

            foreach (var go in _targetGOs)
            {
                go.SetActive(isOn);
            }
        }
    }
}
