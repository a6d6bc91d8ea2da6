using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// View bound to one model that also needs a UI component; no model work runs until that
    /// component is set.
    /// </summary>
    public abstract class SingleEventView<V, M> : SingleEventView<M>
        where V : UIBehaviour
        where M : MonoEventModel<M>
    {
        [SerializeField]
        protected V _uiComponent;

        protected override void OnModelUpdate(M model)
        {
            // When the UI check fails, the model step is skipped entirely and only OnUINotChecked
            // runs.
            if (!CheckUI())
            {
                OnUINotChecked();
                return;
            }

            OnUIChecked();
            base.OnModelUpdate (model);
        }

        /// <summary>
        /// Override to require more than a non-null UI component.
        /// </summary>
        protected virtual bool CheckUI()
        {
            if (_uiComponent == null)
            {
                return false;
            }

            return true;
        }
        protected virtual void OnUIChecked() { }
        protected virtual void OnUINotChecked() { }

    }
}
