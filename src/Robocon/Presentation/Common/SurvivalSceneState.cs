/*
 * Plain data holder with a single public survival stage field.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalSceneState {
        public ThriftMasterData.SurvivalStage Stage;
    }
}
