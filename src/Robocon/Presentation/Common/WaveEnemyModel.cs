using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one enemy of a stage wave.
    /// </summary>
    public class WaveEnemyModel : MonoEventModel<WaveEnemyModel>
    {
        private WaveEnemy _waveEnemy;

        public override bool IsEmpty
        {
            get
            {
                return _waveEnemy == null;
            }
        }

        public WaveEnemy WaveEnemy
        {
            get
            {
                return _waveEnemy;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(WaveEnemy waveEnemy)
        {
            _waveEnemy = waveEnemy;
            RaiseEvent(this);
        }
    }
}
