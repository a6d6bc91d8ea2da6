/*
 * Prepares each AI entry prefab for the loadout list. It names the object and wires the object's
 * hold button to the parent LoadoutController.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
    public class AIContentPopulator : MonoBehaviour
    {
        public void ProcessAIPrefab(UnityEngine.GameObject obj)
        {
            var aimodel = ComponentUtility.FindComponentBottomUp<BridaFen.Robocon.Presentation.Common.AIModel>(obj, true);
            // With UserCount 2 and name X, the object is named "[2]X".
            obj.name = $"[{aimodel.UserCount}]{aimodel.AIMasterModel.Name}";

            var p = this.GetComponentInParent<LoadoutController>();

            var btn = obj.GetComponentInChildren<HoldButton>();
            // A tap selects the AI; holding the button opens its details.
            btn.onClick.AddListener(() => p.SelectAI(aimodel));
            btn.onHold.AddListener(() => p.ShowAIDetails(aimodel.AIMasterModel));
        }
    }
}
