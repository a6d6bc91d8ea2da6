using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one stage of the master data.
    /// </summary>
    public class StageModel : MonoEventModel<StageModel>
    {
        private Stage _stage;

        public override bool IsEmpty
        {
            get
            {
                return _stage == null;
            }
        }

        public Stage Stage
        {
            get
            {
                return _stage;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Stage stage)
        {
            _stage = stage;
            RaiseEvent(this);
        }
    }
}
