using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one AI chip module, a crafting material of AI chips.
    /// </summary>
    public class AIChipModuleModel : MonoEventModel<AIChipModuleModel>
    {
        private AIChipModule _aIChipModule;

        public override bool IsEmpty
        {
            get
            {
                return _aIChipModule == null;
            }
        }

        public AIChipModule AIChipModule
        {
            get
            {
                return _aIChipModule;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(AIChipModule aIChipModule)
        {
            _aIChipModule = aIChipModule;
            RaiseEvent(this);
        }
    }
}
