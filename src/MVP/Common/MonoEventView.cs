/*
 * Extends the single-model view with a second model of type T2. Subscriptions follow the
 * controller pattern, but assigning Model2 calls UpdateView rather than a handler. UpdateView
 * reaches the base rendering only when _model2 is present and either holds data or
 * _allowEmptyModel is set.
 */
using UnityEngine;

namespace BridaFen.MVP.Common
{
    public abstract class MonoEventView<T, T2> : MonoEventView<T>
        where T : MonoEventModel<T>
        where T2 : MonoEventModel<T2>
    {
        [SerializeField]
        protected T2 _model2;

        protected abstract void OnModelUpdate(T2 model2);

        protected override void CheckForModel()
        {
            base.CheckForModel();

            if (_model2 != null)
            {
                Model2 = _model2;
            }
        }

        public override void SearchForModel ()
        {
            base.SearchForModel ();

            if (_model2 != null)
            {
                return;
            }
            // Unlike the controllers, a failed search leaves _model2 null without logging a
            // warning.
            Model2 = SearchModel<T2>();

            if (_model2 != null)
            {
                return;
            }
        }

        public T2 Model2 
        {
            get
            {
                return _model2;
            }
            set
            {
                if (_model2 != null)
                {
                    _model2.Unsubscribe (OnModelUpdate);
                }

                _model2 = value;

                if (_model2 != null)
                {
                    _model2.Subscribe (OnModelUpdate);
                }

                UpdateView ();
            }
        }

        public override void UpdateView()
        {
            if (_model2 != null)
            {
                // Example: with _allowEmptyModel false, an empty _model2 blocks the base
                // UpdateView; a null _model2 blocks it whatever the flag.
                if (!_model2.IsEmpty || _allowEmptyModel)
                {
                    base.UpdateView ();
                }
            }
        }
    }
}
