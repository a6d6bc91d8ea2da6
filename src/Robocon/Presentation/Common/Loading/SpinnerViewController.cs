using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Loading
{
    /// <summary>
    /// Shows a loading spinner while at least one requester asks for it. Each Show is matched by a
    /// Hide from the same requester (null counts as one anonymous requester).
    /// </summary>
    public class SpinnerViewController : MonoBehaviour
    {
        /// <summary>
        /// The spinner's object; when unset only the state is kept.
        /// </summary>
        [SerializeField]
        private GameObject _spinner;

        private readonly List<object> _requesters = new List<object>();

        public bool IsShown
        {
            get
            {
                return _requesters.Count > 0;
            }
        }

        private void Awake()
        {
            UpdateSpinner();
        }

        /// <summary>
        /// A requester already showing the spinner is counted once.
        /// </summary>
        public void Show(object requester = null)
        {
            if (requester == null || !_requesters.Contains(requester))
            {
                _requesters.Add(requester);
            }
            UpdateSpinner();
        }

        /// <summary>
        /// Hiding for a requester that never showed it does nothing.
        /// </summary>
        public void Hide(object requester = null)
        {
            _requesters.Remove(requester);
            UpdateSpinner();
        }

        private void UpdateSpinner()
        {
            if (_spinner != null)
            {
                _spinner.SetActive(IsShown);
            }
        }
    }
}
