/*
 * Adds a third model to the two-model controller. Each override calls the base first, so models
 * are applied and searched in the order M, M2, M3. The third model uses the same setter pattern:
 * unsubscribe the old one, subscribe the new one, then call the M3 overload of OnModelUpdate at
 * once.
 */
using UnityEngine;

namespace BridaFen.MVP.Common
{
    public abstract class MonoEventController<M, M2, M3> : MonoEventController<M, M2>
        where M : MonoEventModel<M>
        where M2 : MonoEventModel<M2>
        where M3 : MonoEventModel<M3>
    {
        [SerializeField]
        protected M3 _model3;

        protected override void CheckForModel()
        {
            base.CheckForModel();

            if (_model3 != null)
            {
                Model3 = _model3;
            }
        }

        public override void SearchForModel ()
        {
            base.SearchForModel ();

            if (_model3 != null)
            {
                return;
            }
            // As with the lower models, a null search result still goes through the setter and
            // triggers OnModelUpdate(null) before the warning.
            Model3 = SearchModel<M3>();

            if (_model3 != null)
            {
                return;
            }

            Debug.LogWarning ("Could not find Model [" + typeof(M3).Name + "]");
        }

        public M3 Model3 
        {
            get
            {
                return _model3;
            }
            set
            {
                if (_model3 != null)
                {
                    _model3.Unsubscribe (OnModelUpdate);
                }

                _model3 = value;

                if (_model3 != null)
                {
                    _model3.Subscribe (OnModelUpdate);
                }

                OnModelUpdate (_model3);
            }
        }
        protected virtual void OnModelUpdate(M3 model)
        {
        }
    }
}
