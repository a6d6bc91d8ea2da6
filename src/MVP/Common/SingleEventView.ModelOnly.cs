namespace BridaFen.MVP.Common
{
    /// <summary>
    /// View bound to one model that redraws only once the model is present and not empty.
    /// </summary>
    public abstract class SingleEventView<M> : MonoEventView<M>
        where M : MonoEventModel<M>
    {
        protected override void OnModelUpdate(M model)
        {
            if (!CheckModel(model))
            {
                OnModelNotChecked (model);
                return;
            }

            OnModelChecked (model);
            OnAllChecked (_model);
        }

        /// <summary>
        /// Overrides call this first and then add their own conditions.
        /// </summary>
        protected virtual bool CheckModel(M model)
        {
            return CheckEmptiable (model);
        }

        /// <summary>
        /// A null model and an empty model both count as not ready.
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

        /// <summary>
        /// Called with the stored model, as the two-model view does, not with the argument of the
        /// update that triggered it.
        /// </summary>
        protected abstract void OnAllChecked(M model);

        protected virtual void OnModelChecked(M model) { }
        protected virtual void OnModelNotChecked(M model) { }
    }
}
