/*
 * Scene-side model holding the current pilot module. SetModel stores the module, pushes its base
 * pilot, or null, into an optional linked PilotModel, and only then raises its own event, so
 * listeners of this model find the pilot model already updated.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Represents a Model exposed to views interested in PilotModules.
    /// </summary>
    public class PilotModuleModel : MonoEventModel<PilotModuleModel>
    {
        /// <summary>
        /// Optional; when left unassigned in the editor, module changes are not forwarded to any
        /// pilot model.
        /// </summary>
        [SerializeField]
        private PilotModel _basePilotModel;

        private PilotModule _pilotModule;

        public override bool IsEmpty
        {
            get
            {
                return _pilotModule == null;
            }
        }

        public void SetModel(PilotModule pilotModule)
        {
            _pilotModule = pilotModule;
            UpdateBasePilotModel();
            RaiseEvent(this);
        }

        public PilotModule PilotModule
        {
            get
            {
                return _pilotModule;
            }
        }

        private void UpdateBasePilotModel()
        {
            if (_basePilotModel != null)
            {
                if (_pilotModule == null)
                {
                    _basePilotModel.SetModel(null);
                }
                else
                {
                    _basePilotModel.SetModel(_pilotModule.BasePilot);
                }
            }
        }

        public int UserCount
        {
            get
            {
                if(_pilotModule == null)
                {
                    // Sentinel for no module, distinct from a real count of zero.
                    return -1;
                }

                return _pilotModule.UserCount;
            }
        }
    }
}
