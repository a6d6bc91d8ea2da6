/*
 * Base for views bound to two event models that render only once both models are usable. The model
 * that raised the update is checked first. If it is null or empty, its NotChecked hook runs and
 * handling stops. Otherwise its Checked hook runs, and if the other stored model also passes,
 * OnAllChecked receives both stored models.
 */
namespace BridaFen.MVP.Common
{
    public abstract class DualEventView<M, M2> : MonoEventView<M, M2>
        where M : MonoEventModel<M>
        where M2 : MonoEventModel<M2>
    {
        protected override void OnModelUpdate(M model)
        {
            if (!CheckModel(model))
            {
                OnModelNotChecked (model);
                return;
            }

            OnModelChecked (model);
            // The stored _model2 is read here, not a parameter; while it is null or empty,
            // OnAllChecked waits until an M2 update finds _model valid.
            if (CheckModel (_model2))
            {
                OnAllChecked (_model, _model2);
            }
        }

        protected override void OnModelUpdate(M2 model2)
        {
            if (!CheckModel(model2))
            {
                OnModelNotChecked (model2);
                return;
            }

            OnModelChecked (model2);
            if (CheckModel (_model))
            {
                OnAllChecked (_model, _model2);
            }
        }

        protected virtual bool CheckModel(M model)
        {
            return CheckEmptiable (model);
        }
        protected virtual bool CheckModel(M2 model2)
        {
            return CheckEmptiable (model2);
        }

        /// <summary>
        /// One rule for both models: usable means non-null with IsEmpty false.
        /// </summary>
        private bool CheckEmptiable(IEmptiableModel model)
        {
            if (model == null)
            {
                return false;
            }

            if (model.IsEmpty)
            {
                return false;
            }

            return true;
        }

        protected abstract void OnAllChecked(M model, M2 model2);

        protected virtual void OnModelChecked(M model) { }
        protected virtual void OnModelNotChecked(M model) { }

        protected virtual void OnModelChecked(M2 model2) { }
        protected virtual void OnModelNotChecked(M2 model2) { }
    }
}
