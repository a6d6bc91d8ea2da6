using UnityEngine;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// View bound to one model, taken from the Inspector or found at Awake, Start or OnEnable; any
    /// change to it redraws through OnModelUpdate.
    /// </summary>
    public abstract class MonoEventView<T> : MonoBehaviour
        where T : MonoEventModel<T>
    {
        [SerializeField]
        protected T _model;

        /// <summary>
        /// When set, UpdateView redraws an empty model too.
        /// </summary>
        [SerializeField]
        protected bool _allowEmptyModel;

        [SerializeField]
        protected AutoSearchOnEvent _searchEvent;

        [SerializeField]
        protected bool _autoSearchModel = true;

        [SerializeField]
        protected AutoSearchType _searchType = AutoSearchType.BottomUp;

        /// <summary>
        /// Serialized models are always subscribed here, whether or not auto search is on.
        /// </summary>
        protected virtual void Awake()
        {
            CheckForModel();

            if (_autoSearchModel && _searchEvent == AutoSearchOnEvent.OnAwake)
            {
                SearchForModel();
            }
        }

        protected virtual void Start()
        {
            if (_autoSearchModel && _searchEvent == AutoSearchOnEvent.OnStart)
            {
                SearchForModel();
            }
        }

        protected virtual void OnEnable()
        {
            if (_autoSearchModel && _searchEvent == AutoSearchOnEvent.OnEnable)
            {
                SearchForModel();
            }
        }

        protected virtual void CheckForModel()
        {
            if (_model != null)
            {
                Model = _model;
            }
        }

        /// <summary>
        /// Keeps an assigned model and searches otherwise; unlike the controllers, it does not warn
        /// on failure.
        /// </summary>
        public virtual void SearchForModel ()
        {
            if (_model != null)
            {
                return;
            }
            Model = SearchModel<T>();
        }

        /// <summary>
        /// The search scope depends on _searchType; All searches the whole scene and ignores the
        /// hierarchy.
        /// </summary>
        protected S SearchModel<S>()
            where S : MonoBehaviour
        {
            switch (_searchType)
            {
                case AutoSearchType.All:
                    return FindObjectOfType<S>();

                case AutoSearchType.Bottom:
                    return this.FindComponentBottom<S>();

                case AutoSearchType.BottomUp:
                    return this.FindComponentBottomUp<S>();

                case AutoSearchType.Up:
                    return this.FindComponentUp<S>();

                default:
                    return null;
            }
        }

        public T Model 
        {
            get
            {
                return _model;
            }
            set
            {
                if (_model != null)
                {
                    _model.Unsubscribe (OnModelUpdate);
                }

                _model = value;

                if (_model != null)
                {
                    _model.Subscribe (OnModelUpdate);
                }

                // Redraws on assignment even when the new value is null; UpdateView then does
                // nothing.
                UpdateView ();
            }
        }

        /// <summary>
        /// Redraws from the stored model, only when it is present and either not empty or empty
        /// models are allowed.
        /// </summary>
        public virtual void UpdateView()
        {
            if (_model != null)
            {
                if (!_model.IsEmpty || _allowEmptyModel)
                {
                    OnModelUpdate (_model);
                }
            }
        }

        /// <summary>
        /// Also called by the model on every change, with no emptiness check.
        /// </summary>
        protected abstract void OnModelUpdate(T model);
    }
}
