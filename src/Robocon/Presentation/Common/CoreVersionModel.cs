using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds a core (OS) version and, for an upgrade, the version after it.
    /// </summary>
    public class CoreVersionModel : MonoEventModel<CoreVersionModel>
    {
        private CoreVersion _coreVersion;
        private CoreVersion _nextCoreVersion;

        public override bool IsEmpty
        {
            get
            {
                return _coreVersion == null;
            }
        }

        public CoreVersion CoreVersion
        {
            get
            {
                return _coreVersion;
            }
        }

        /// <summary>
        /// Null at the last version, or when only one version was set.
        /// </summary>
        public CoreVersion NextCoreVersion
        {
            get
            {
                return _nextCoreVersion;
            }
        }

        public void SetModel(CoreVersion coreVersion)
        {
            SetModel(coreVersion, null);
        }

        /// <summary>
        /// A null version empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(CoreVersion coreVersion, CoreVersion nextCoreVersion)
        {
            _coreVersion = coreVersion;
            _nextCoreVersion = nextCoreVersion;
            RaiseEvent(this);
        }
    }
}
