using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one core module and, when it is shown for a robot's slot, the gamer robot it is for.
    /// </summary>
    public class CoreModuleModel : MonoEventModel<CoreModuleModel>
    {
        private CoreModule _coreModule;
        private GamerRobot _gamerRobot;

        public override bool IsEmpty
        {
            get
            {
                return _coreModule == null;
            }
        }

        public CoreModule CoreModule
        {
            get
            {
                return _coreModule;
            }
        }

        /// <summary>
        /// Null when the module is shown on its own.
        /// </summary>
        public GamerRobot GamerRobot
        {
            get
            {
                return _gamerRobot;
            }
        }

        /// <summary>
        /// A null module empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(CoreModule coreModule, GamerRobot gamerRobot)
        {
            _coreModule = coreModule;
            _gamerRobot = gamerRobot;
            RaiseEvent(this);
        }
    }
}
