using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common.Loading
{
    /// <summary>
    /// Shows a download progress bar while at least one requester asks for it, filled from 0 to
    /// 1.
    /// </summary>
    public class ProgressViewController : MonoBehaviour
    {
        /// <summary>
        /// The bar's object (and its label); when unset only the state is kept.
        /// </summary>
        [SerializeField]
        private GameObject _progressBar;

        [SerializeField]
        private Image _fill;

        [SerializeField]
        private Slider _slider;

        [SerializeField]
        private Text _label;

        [SerializeField]
        private string _format = "{0:0}%";

        private readonly List<object> _requesters = new List<object>();
        private float _progress;

        public bool IsShown
        {
            get
            {
                return _requesters.Count > 0;
            }
        }

        public float Progress
        {
            get
            {
                return _progress;
            }
        }

        private void Awake()
        {
            UpdateBar();
        }

        /// <summary>
        /// Showing starts the bar at 0.
        /// </summary>
        public void Show(object requester = null)
        {
            if (requester == null || !_requesters.Contains(requester))
            {
                _requesters.Add(requester);
            }
            SetProgress(0f);
            UpdateBar();
        }

        public void Hide(object requester = null)
        {
            _requesters.Remove(requester);
            UpdateBar();
        }

        /// <summary>
        /// Kept within 0..1.
        /// </summary>
        public void SetProgress(float progress)
        {
            _progress = Mathf.Clamp01(progress);
            if (_fill != null)
            {
                _fill.fillAmount = _progress;
            }
            if (_slider != null)
            {
                _slider.normalizedValue = _progress;
            }
            if (_label != null)
            {
                _label.text = string.Format(_format, _progress * 100f);
            }
        }

        private void UpdateBar()
        {
            if (_progressBar != null)
            {
                _progressBar.SetActive(IsShown);
            }
            // the percentage shows with the bar
            if (_label != null)
            {
                _label.gameObject.SetActive(IsShown);
            }
        }
    }
}
