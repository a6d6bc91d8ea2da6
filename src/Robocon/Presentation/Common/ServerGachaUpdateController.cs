using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common.Loading;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Refreshes the gacha in its ServerGachaModel from the server, so its offers show their
    /// current prices, claim counts and cooldowns.
    /// </summary>
    public class ServerGachaUpdateController : MonoEventController<ServerGachaModel>
    {
        [SerializeField]
        private SpinnerViewController _spinner;

        /// <summary>
        /// Asks the server for the offers of the model's gacha; does nothing while the model is
        /// empty.
        /// </summary>
        public void UpdateModel()
        {
            if (_model == null)
            {
                SearchForModel();
            }
            if (_model == null || _model.Gacha == null)
            {
                return;
            }

            if (_spinner != null)
            {
                _spinner.Show(this);
            }

            Singleton<GachaService>.instance.GetGachaOffers(_model.Gacha.Id, OnServerResponse, OnServerError);
        }

        /// <summary>
        /// A reply without the gacha leaves the model as it was.
        /// </summary>
        private void OnServerResponse(GachaResponse response)
        {
            if (_spinner != null)
            {
                _spinner.Hide(this);
            }

            // The scene may have been closed while the request ran.
            if (this == null || _model == null)
            {
                return;
            }

            if (response.RequestedGacha == null)
            {
                Debug.LogWarning("No Gacha in the offers reply");
                return;
            }

            _model.SetModel(response.RequestedGacha);
        }

        /// <summary>
        /// The spinner is hidden on error too, otherwise it would stay up forever.
        /// </summary>
        private void OnServerError(int errorCode, string error)
        {
            Debug.LogErrorFormat("Error getting Gacha Offers: [{0}] {1}", errorCode, error);
            if (_spinner != null)
            {
                _spinner.Hide(this);
            }
        }
    }
}
