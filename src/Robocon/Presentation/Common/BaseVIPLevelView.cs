/*
 * Defines two bases for views of VIPLevelModel, one with no UI component type and one bound to a
 * component V. Both bases reject a model whose Level is null.
 */
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseVIPLevelView : BridaFen.MVP.Common.SingleEventView<VIPLevelModel> {
         protected BaseVIPLevelView() {
         }

         protected override bool CheckModel( VIPLevelModel model ) {
            if( !base.CheckModel( model ) ) {
                return false;
            }

            // Rejecting a null Level here lets subclasses read model.Level fields in OnAllChecked
            // without their own null check.
            if( model.Level == null ) {
                return false;
            }

            return true;
        }
    }

    public abstract class BaseVIPLevelView<V> : BridaFen.MVP.Common.SingleEventView<V, VIPLevelModel> where V : UIBehaviour {
        //=============================================
        // Constructors
        //=============================================
        protected BaseVIPLevelView() {
        }

        protected override bool CheckModel( VIPLevelModel model ) {
            if( !base.CheckModel( model ) ) {
                return false;
            }

            // This is the same rule as the non-generic base, so the two checks should stay in
            // step.
            if( model.Level == null ) {
                return false;
            }

            return true;
        }
    }
}
