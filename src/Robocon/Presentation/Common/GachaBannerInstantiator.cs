/*
 * Requests the gacha list from GachaService on Start and sends each gacha's banner to the small,
 * medium or large instantiator according to its banner size. A spinner is shown while the request
 * is pending and is hidden on either response or error. On success all three containers are
 * cleared before they are filled, so a repeat load replaces the banners rather than appending to
 * them. Gachas without data or a banner are logged and skipped. Subclasses can override
 * Instantiate and reuse SetBanner to bind a GachaModel on the new instance.
 */
using System.Collections.Generic;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common.Loading;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using ThriftMasterData;
using UnityEngine;
using BridaFen.MVP.ResourceLoader;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GachaBannerInstantiator : MonoBehaviour
    {
        [SerializeField] private SpinnerViewController _spinner;
        [SerializeField] protected PrefabInstantiator _smallInstantiator;
        [SerializeField] protected PrefabInstantiator _mediumInstantiator;
        [SerializeField] protected PrefabInstantiator _largeInstantiator;

        private void Awake()
        {
            // Awake only logs the first missing instantiator it finds; Start repeats the checks
            // and skips loading if any one is missing.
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

        private void Start()
        {
            if (_smallInstantiator == null)
            {
                return;
            }
            if (_mediumInstantiator == null)
            {
                return;
            }
            if (_largeInstantiator == null)
            {
                return;
            }

            Load();
        }

        private void Load()
        {
            // _spinner must be assigned, as it is used without a check here and in both callbacks.
            _spinner.Show();

            SingletonDestroyable<GachaService>.instance.GetGachaList(OnServerResponse, OnServerError);
        }

        private void OnServerResponse(GachaResponse response)
        {
            _spinner.Hide();

            // Containers are cleared only on success; an error leaves the earlier banners in
            // place.
            _smallInstantiator.ClearContent();
            _mediumInstantiator.ClearContent();
            _largeInstantiator.ClearContent();

            InstantiateList(response.AvailableGachas);
        }

        private void InstantiateList(Dictionary<string, ServerGacha> gachas)
        {
            // Within each size, banners appear in the dictionary's enumeration order.
            foreach (var serverGacha in gachas.Values)
            {
                var gacha = serverGacha.GachaData;
                if (gacha == null)
                {
                    Debug.LogErrorFormat("No Gacha for ID[{0}]", serverGacha.Id);
                    continue;
                }

                if (gacha.Banner == null)
                {
                    Debug.LogErrorFormat("No Banner for Store ID[{0}]", gacha.StoreBannerID);
                    continue;
                }

                // Banner.Size is cast to GachaEntityType; a value matching none of the three cases
                // adds no banner and logs nothing.
                switch ((GachaEntityType)gacha.Banner.Size)
                {
                    case GachaEntityType.SMALL:
                    {
                        Instantiate(gacha, _smallInstantiator);
                        break;
                    }
                    case GachaEntityType.MEDIUM:
                    {
                        Instantiate(gacha, _mediumInstantiator);
                        break;
                    }
                    case GachaEntityType.LARGE:
                    {
                        Instantiate(gacha, _largeInstantiator);
                        break;
                    }
                }
            }
        }

        private void OnServerError(int errorCode, string error)
        {
            Debug.LogErrorFormat("Error getting Gacha List: [{0}] {1}", errorCode, error);
            _spinner.Hide();
        }

        /// <summary>
        /// Repeats the data and banner checks, so a direct call with a missing banner returns
        /// without instantiating; the instantiator argument itself must be non-null.
        /// </summary>
        protected virtual void Instantiate(Gacha gacha, PrefabInstantiator instantiator)
        {
            if (gacha == null)
            {
                return;
            }

            if (gacha.Banner == null)
            {
                return;
            }
            
            var instance = instantiator.InstantiateResource();
            SetBanner(instance, gacha);
        }

        /// <summary>
        /// Searches for a GachaModel with FindComponentBottom(true); an instance without one is
        /// left unbound.
        /// </summary>
        protected void SetBanner(GameObject instance, Gacha gacha)
        {
            if (instance == null)
            {
                return;
            }

            var model = instance.FindComponentBottom<GachaModel>(true);
            if (model == null)
            {
                return;
            }

            model.SetModel(gacha);
        }
    }
}
