using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one ASC product of the master data.
    /// </summary>
    public class ASCModel : MonoEventModel<ASCModel>
    {
        private ASC _aSC;

        public override bool IsEmpty
        {
            get
            {
                return _aSC == null;
            }
        }

        public ASC ASC
        {
            get
            {
                return _aSC;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ASC aSC)
        {
            _aSC = aSC;
            RaiseEvent(this);
        }
    }
}
