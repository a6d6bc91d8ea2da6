using UnityEngine;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Handles the bridging between <see cref="PilotModuleModel"/> and <see cref="PilotModel"/>.
    /// This controller takes in the pilot module, fetches the pilot with the lowest grade and updates
    /// the pilot model.
    /// </summary>
    public class PilotModuleToPilotBaseGradeBridgeController : MonoEventController<PilotModuleModel>
    {
        [SerializeField]
        private PilotModel _pilotModel;

        /// <summary>
        /// Shows the base-grade pilot only for families the gamer does not own yet.
        /// </summary>
        protected override void OnModelUpdate(PilotModuleModel model)
        {
            Pilot pilot = null;

            if (model != null && !model.IsEmpty)
            {
                var masterData = SuperNovaModelManager.Instance.Get<MasterData>();

                var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                var gamerPilot = gamer.GetGamerPilotByFamilyId(model.PilotModule.FamilyId);
                
                // if the gamer has this pilot, then it won't display the base grade pilot
                if (gamerPilot == null)
                {
                    // Looks up the family's pilot in the master data by family id.
                    pilot = masterData.GetUniquePilot(model.PilotModule.FamilyId);
                }
            }

            _pilotModel.SetModel(pilot);
        }
    }
}
