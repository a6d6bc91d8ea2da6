using UnityEngine;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// Top of the controller chain, adding a fourth model of type M4. The inherited calls apply and
    /// search the models in the order M, M2, M3, M4, and each logs its own warning when missing.
    /// The Model4 setter moves the subscription from any old M4 to the new one, then calls
    /// OnModelUpdate(M4) at once, including with null.
    /// </summary>
    public abstract class MonoEventController<M, M2, M3, M4> : MonoEventController<M, M2, M3>
        where M : MonoEventModel<M>
        where M2 : MonoEventModel<M2>
        where M3 : MonoEventModel<M3>
        where M4 : MonoEventModel<M4>
    {
        [SerializeField]
        protected M4 _model4;

        protected override void CheckForModel()
        {
            base.CheckForModel();

            if (_model4 != null)
            {
                Model4 = _model4;
            }
        }

        /// <summary>
        /// A model already set in the inspector or by an earlier call skips its search; only
        /// missing models are looked up.
        /// </summary>
        public override void SearchForModel ()
        {
            base.SearchForModel ();

            if (_model4 != null)
            {
                return;
            }
            Model4 = SearchModel<M4>();

            if (_model4 != null)
            {
                return;
            }

            Debug.LogWarning ("Could not find Model [" + typeof(M4).Name + "]");
        }

        public M4 Model4 
        {
            get
            {
                return _model4;
            }
            set
            {
                if (_model4 != null)
                {
                    _model4.Unsubscribe (OnModelUpdate);
                }

                _model4 = value;

                if (_model4 != null)
                {
                    _model4.Subscribe (OnModelUpdate);
                }

                OnModelUpdate (_model4);
            }
        }
        protected virtual void OnModelUpdate(M4 model)
        {
        }
    }
}
