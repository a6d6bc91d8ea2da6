using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Lists the gachas the server offers, in banner display order, each through the
    /// ServerGachaModel of its banner prefab.
    /// </summary>
    public class ServerGachaBannerInstantiator : BaseBannerInstantiator
    {
        protected override void Request()
        {
            Singleton<GachaService>.instance.GetGachaList(OnServerResponse, OnServerError);
        }

        private void OnServerResponse(GachaResponse response)
        {
            if (!BeginResponse() || response.AvailableGachas == null)
            {
                return;
            }

            foreach (var serverGacha in response.SortedGachas)
            {
                if (serverGacha == null)
                {
                    continue;
                }

                // A gacha without a banner in master data is logged and skipped so the rest
                // still show.
                var banner = serverGacha.Banner;
                if (banner == null)
                {
                    Debug.LogErrorFormat("No Banner for Store ID[{0}]", serverGacha.StoreBannerID);
                    continue;
                }

                // A prefab without a ServerGachaModel below it is shown unbound.
                var model = InstantiateBanner<ServerGachaModel>(banner);
                if (model != null)
                {
                    model.SetModel(serverGacha);
                }
            }
        }

        private void OnServerError(int errorCode, string error)
        {
            LogServerError("Gacha List", errorCode, error);
        }
    }
}
