/*
 * Base for gamer views that drive a single UI component of type V, using GamerModel as the model
 * they read from.
 */
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseGamerView<V> : BridaFen.MVP.Common.SingleEventView<V, GamerModel> where V : UIBehaviour {
        //=============================================
        // Constructors
        //=============================================
        protected BaseGamerView() {
        }

        /// <summary>
        /// The override calls the base check and adds no condition of its own, so every model the
        /// base accepts passes.
        /// </summary>
        protected override bool CheckModel( GamerModel model ) {
            if( !base.CheckModel( model ) ) {
                return false;
            }

            return true;
        }
    }
}
