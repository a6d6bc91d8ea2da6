/*
 * Holds one master-data VIP level and raises its event on every SetModel call, including when the
 * level is cleared.
 */
namespace BridaFen.Robocon.Presentation.Common {
    public class VIPLevelModel : BridaFen.MVP.Common.MonoEventModel<VIPLevelModel> {
        //=============================================
        // Fields
        //=============================================
        private ThriftMasterData.VIPLevel _level;

        //============================================= 
        // Constructors
        //=============================================
        public VIPLevelModel() {
        }

        /// <summary>
        /// The model is empty exactly when no level is stored.
        /// </summary>
        public override bool IsEmpty { get { return _level == null; } }

        public void SetModel( ThriftMasterData.VIPLevel level ) {
            // Both branches store the value and then raise, so listeners are told when the level
            // is cleared as well as when it is set.
            if( level == null ) {
                _level = null;
                RaiseEvent( this );
                return;
            }

            _level = level;
            RaiseEvent( this );
        }

        public ThriftMasterData.VIPLevel Level { get { return _level; } }
    }
}
