/*
 * Extends the one-model controller with a second model of type M2, handled the same way.
 * CheckForModel and SearchForModel call the base first, then apply or search for _model2, and log
 * a warning if none is found. Overload resolution on the argument type sends M2 notifications to
 * OnModelUpdate(M2), separate from the first model's handler.
 */
using UnityEngine;

namespace BridaFen.MVP.Common
{
    public abstract class MonoEventController<M, M2> : MonoEventController<M>
        where M : MonoEventModel<M>
        where M2 : MonoEventModel<M2>
    {
        [SerializeField]
        protected M2 _model2;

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
            // Uses the same _searchType as the first model.
            Model2 = SearchModel<M2>();

            if (_model2 != null)
            {
                return;
            }

            Debug.LogWarning ("Could not find Model [" + typeof(M2).Name + "]");
        }

        public M2 Model2 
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

                OnModelUpdate (_model2);
            }
        }
        protected virtual void OnModelUpdate(M2 model)
        {
        }
    }
}
