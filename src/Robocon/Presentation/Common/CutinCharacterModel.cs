using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one character of the master data cut-in dialogues.
    /// </summary>
    public class CutinCharacterModel : MonoEventModel<CutinCharacterModel>
    {
        private CutinCharacter _character;

        public override bool IsEmpty
        {
            get
            {
                return _character == null;
            }
        }

        public CutinCharacter Character
        {
            get
            {
                return _character;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(CutinCharacter character)
        {
            _character = character;
            RaiseEvent(this);
        }
    }
}
