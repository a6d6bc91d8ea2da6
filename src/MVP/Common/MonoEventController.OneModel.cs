/*
 * MonoBehaviour base for controllers that listen to one MonoEventModel. The model is either set in
 * the inspector, and Awake re-applies it through the Model setter to subscribe, or it is searched
 * for at Awake, Start or OnEnable, as _searchEvent and _searchType choose. The setter moves the
 * OnModelUpdate subscription from the old model to the new one. It then calls OnModelUpdate at
 * once, so subclasses react to the initial state, including null.
 */
using UnityEngine;

namespace BridaFen.MVP.Common
{
    public abstract class MonoEventController<M> : MonoBehaviour
        where M : MonoEventModel<M>
    {
        [SerializeField]
        protected M _model;

        [SerializeField]
        protected AutoSearchOnEvent _searchEvent;

        [SerializeField]
        protected bool _autoSearchModel = true;

        [SerializeField]
        protected AutoSearchType _searchType = AutoSearchType.BottomUp;

        protected virtual void Awake()
        {
            // Runs before any search so that an inspector-assigned model is subscribed;
            // SearchForModel then finds _model set and does nothing.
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

        public virtual void SearchForModel ()
        {
            if (_model != null)
            {
                return;
            }
            // Assigning through Model subscribes and fires OnModelUpdate even when the search
            // returns null.
            Model = SearchModel<M>();

            if (_model != null)
            {
                return;
            }

            Debug.LogWarning ("Could not find Model [" + typeof(M).Name + "]");
        }

        protected T SearchModel<T>()
            where T : MonoBehaviour
        {
            // All takes the first T found anywhere in the loaded scenes; Bottom, BottomUp and Up
            // search relative to this component; any other value gives null.
            switch (_searchType)
            {
                case AutoSearchType.All:
                    return FindObjectOfType<T>();

                case AutoSearchType.Bottom:
                    return this.FindComponentBottom<T>();

                case AutoSearchType.BottomUp:
                    return this.FindComponentBottomUp<T>();

                case AutoSearchType.Up:
                    return this.FindComponentUp<T>();

                default:
                    return null;
            }
        }

        public void SetModel(M model)
        {
            Model = model;
        }

        public M Model 
        {
            get
            {
                return _model;
            }
            set
            {
                // Unsubscribing first means that re-assigning the same model, as CheckForModel
                // does, leaves one subscription rather than two.
                if (_model != null)
                {
                    _model.Unsubscribe (OnModelUpdate);
                }

                _model = value;

                if (_model != null)
                {
                    _model.Subscribe (OnModelUpdate);
                }

                OnModelUpdate (_model);
            }
        }

        protected virtual void OnModelUpdate(M model) { }
    }
}
