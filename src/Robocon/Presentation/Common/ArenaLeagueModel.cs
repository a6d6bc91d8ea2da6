using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one league of an arena event.
    /// </summary>
    public class ArenaLeagueModel : MonoEventModel<ArenaLeagueModel>
    {
        private ArenaLeague _arenaLeague;

        public override bool IsEmpty
        {
            get
            {
                return _arenaLeague == null;
            }
        }

        public ArenaLeague ArenaLeague
        {
            get
            {
                return _arenaLeague;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ArenaLeague arenaLeague)
        {
            _arenaLeague = arenaLeague;
            RaiseEvent(this);
        }

        /// <summary>
        /// Tells the listeners again, so they redraw from the gamer's current state (after a
        /// registration, for one).
        /// </summary>
        public void Reload()
        {
            RaiseEvent(this);
        }
    }
}
