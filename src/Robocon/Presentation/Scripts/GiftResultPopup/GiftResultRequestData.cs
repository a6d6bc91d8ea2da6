/*
 * Carries the array of gifts for a gift result popup.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.GiftResultPopup
{
    public class GiftResultRequestData
    {
        public Gift[] Gifts;
    }
}
