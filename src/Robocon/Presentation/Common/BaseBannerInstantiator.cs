using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common.Loading;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Base of the store scene's banner lists: Load asks the server for the list, and each entry's
    /// banner goes in the small, medium or large container by its size. The scene calls Load each
    /// time it is shown.
    /// </summary>
    public abstract class BaseBannerInstantiator : MonoBehaviour
    {
        [SerializeField] private SpinnerViewController _spinner;
        [SerializeField] private PrefabInstantiator _smallInstantiator;
        [SerializeField] private PrefabInstantiator _mediumInstantiator;
        [SerializeField] private PrefabInstantiator _largeInstantiator;

        /// <summary>
        /// Only logs the missing reference; Load checks again and then does nothing.
        /// </summary>
        private void Awake()
        {
            if (_smallInstantiator == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator for [Small Instantiator]");
                return;
            }
            if (_mediumInstantiator == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator for [Medium Instantiator]");
                return;
            }
            if (_largeInstantiator == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator for [Large Instantiator]");
                return;
            }
        }

        public void Load()
        {
            if (_smallInstantiator == null || _mediumInstantiator == null || _largeInstantiator == null)
            {
                return;
            }

            if (_spinner != null)
            {
                _spinner.Show(this);
            }

            Request();
        }

        /// <summary>
        /// Sends the list request; its reply starts with BeginResponse.
        /// </summary>
        protected abstract void Request();

        /// <summary>
        /// Hides the spinner and clears all three containers, so a repeated load does not duplicate
        /// banners. False when the scene was closed while the request ran.
        /// </summary>
        protected bool BeginResponse()
        {
            HideSpinner();

            if (this == null)
            {
                return false;
            }

            _smallInstantiator.ClearContent();
            _mediumInstantiator.ClearContent();
            _largeInstantiator.ClearContent();
            return true;
        }

        /// <summary>
        /// The spinner is hidden on error too, otherwise it would stay up forever.
        /// </summary>
        protected void LogServerError(string list, int errorCode, string error)
        {
            Debug.LogErrorFormat("Error getting {0}: [{1}] {2}", list, errorCode, error);
            HideSpinner();
        }

        /// <summary>
        /// Adds one banner prefab in the container of the banner's size and returns the model M
        /// below it, or null. A size outside the three is dropped without a log.
        /// </summary>
        protected M InstantiateBanner<M>(StoreBanner banner) where M : Component
        {
            PrefabInstantiator instantiator;
            switch ((GachaEntityType)banner.Size)
            {
                case GachaEntityType.SMALL:
                    instantiator = _smallInstantiator;
                    break;
                case GachaEntityType.MEDIUM:
                    instantiator = _mediumInstantiator;
                    break;
                case GachaEntityType.LARGE:
                    instantiator = _largeInstantiator;
                    break;
                default:
                    return null;
            }

            var instance = instantiator.InstantiateResource();
            if (instance == null)
            {
                return null;
            }
            return instance.FindComponentBottom<M>(true);
        }

        private void HideSpinner()
        {
            if (_spinner != null)
            {
                _spinner.Hide(this);
            }
        }
    }
}
