/*
 * Defines the gamer view base with no UI component type, and a dual-model view that pairs a model
 * M with GamerModel.
 */
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseGamerView : BridaFen.MVP.Common.SingleEventView<GamerModel> {
         protected BaseGamerView() {
         }

         /// <summary>
         /// Adds no condition beyond the base check.
         /// </summary>
         protected override bool CheckModel( GamerModel model ) {
            if( !base.CheckModel( model ) ) {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// M has to be a MonoEventModel of itself, which the constraint enforces at compile time.
    /// </summary>
    public abstract class GamerDualView<M> : BridaFen.MVP.Common.DualEventView<M, GamerModel> where M : BridaFen.MVP.Common.MonoEventModel<M> {
         protected GamerDualView() {
         }
    }
}
