using UnityEngine;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Handles the bridging between <see cref="PilotModuleModel"/> and <see cref="PilotModel"/>.
    /// This controller takes in the pilot module, fetches the pilot with the next grade and updates
    /// the pilot model.
    /// </summary>
    public class PilotModuleToGamerNextPilotBridgeController : MonoEventController<PilotModuleModel>
    {
        [SerializeField]
        private PilotModel _pilotModel;

        /// <summary>
        /// Shows the next grade within the module's family for this gamer; it is null when the
        /// model is empty.
        /// </summary>
        protected override void OnModelUpdate(PilotModuleModel model)
        {
            Pilot pilot = null;

            if (model != null && !model.IsEmpty)
            {
                var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                pilot = gamer.GetNextPilotGrade(model.PilotModule.FamilyId);
            }

            _pilotModel.SetModel(pilot);
        }
    }
}
