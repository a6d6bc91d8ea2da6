using UnityEngine;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Handles the bridging between <see cref="PilotModuleModel"/> and <see cref="PilotModel"/>.
    /// This controller takes in the pilot module, finds the associated pilot in the gamer and updates
    /// the pilot model.
    /// </summary>
    public class PilotModuleToGamerCurrentPilotBridgeController : MonoEventController<PilotModuleModel>
    {
        [SerializeField]
        private PilotModel _pilotModel;

        /// <summary>
        /// Gives a null pilot when the module is empty or the gamer does not own the family, which
        /// clears the views.
        /// </summary>
        protected override void OnModelUpdate(PilotModuleModel model)
        {
            Pilot pilot = null;

            if (model != null && !model.IsEmpty)
            {
                var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                // The module is matched to the gamer's pilot by family id, not by pilot id.
                var gamerPilot = gamer.GetGamerPilotByFamilyId(model.PilotModule.FamilyId);
                if (gamerPilot != null)
                {
                    pilot = gamerPilot.MasterPilot;
                }
            }

            _pilotModel.SetModel(pilot);
        }
    }
}
