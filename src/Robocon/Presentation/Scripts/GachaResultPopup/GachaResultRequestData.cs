/*
 * Carries the server gacha results and the offer they came from.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.GachaResultPopup
{
    public class GachaResultRequestData
    {
        public ServerGachaResult[] Results;
        public ServerGachaOffer FromOffer;
    }
}
