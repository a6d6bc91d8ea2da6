using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one core sub-module of the master data.
    /// </summary>
    public class CoreSubModuleModel : MonoEventModel<CoreSubModuleModel>
    {
        private CoreSubmodule _coreSubmodule;

        public override bool IsEmpty
        {
            get
            {
                return _coreSubmodule == null;
            }
        }

        public CoreSubmodule CoreSubmodule
        {
            get
            {
                return _coreSubmodule;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(CoreSubmodule coreSubmodule)
        {
            _coreSubmodule = coreSubmodule;
            RaiseEvent(this);
        }
    }
}
