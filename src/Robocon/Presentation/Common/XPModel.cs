using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds an amount of player XP earned, as the mission reward cut-in shows it on its last page.
    /// </summary>
    public class XPModel : MonoEventModel<XPModel>
    {
        private int _xp;

        /// <summary>
        /// Empty until an amount above zero is set.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                return _xp <= 0;
            }
        }

        public int XP
        {
            get
            {
                return _xp;
            }
        }

        /// <summary>
        /// Listeners are told on every set, also of zero.
        /// </summary>
        public void SetModel(int xp)
        {
            _xp = xp;
            RaiseEvent(this);
        }
    }
}
