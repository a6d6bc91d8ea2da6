/*
 * Queues a rating prompt when a hard-currency gacha offer is shown, and pushes the rating popup on
 * a later enable. ShowPrompt sets the tracker's gacha flag. The next OnEnable checks the
 * rating_gacha_enabled key-value flag; if it is on, OnEnable pushes the popup when the gacha flag
 * is set and then clears the flag. The flag lives in RatingPromptTracker's stored preferences, so
 * a queued prompt survives until the next enable.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.RatingPrompt
{
    public class RatingPromptGachaTrigger : MonoEventController<ServerGachaOfferModel>
    {
        private const string RATING_GACHA_ENABLED_KEY = "rating_gacha_enabled";
        
        [SerializeField]
        private RatingPromptTracker _tracker;

        #region Unity Lifecycle

        /// <summary>
        /// Static, so every instance checks and clears the tracker flag under the same lock.
        /// </summary>
        private static object RatingLock = new object();
        protected override void OnEnable()
        {
            base.OnEnable();
            if (!KeyValue.GetValue(RATING_GACHA_ENABLED_KEY, false))
            {
                return;
            }
            lock (RatingLock)
            {

                if (_tracker.IsGachaPromptQueued)
                {
                    SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel("Popups/RatingPromptPopup"));
                }
                // Clears the flag whether or not a popup was pushed, so a queued prompt is
                // consumed by the first enable that sees it.
                _tracker.EnqueueGachaPromnt(false);
            }
        }
        #endregion

        public void ShowPrompt()
        {
            if (_tracker.isRatingDisabled)
            {
                return;
            }
            if (_model == null)
            {
                return;
            }

            if (_model.GachaOffer == null)
            {
                return;
            }
            
            // Only hard-currency offers queue a prompt; a disabled rating, a missing model or a
            // missing offer return earlier.
            if (_model.GachaOffer.Payment != Const.PaymentType.HardCurrency)
            {
                return;
            }
            
            _tracker.EnqueueGachaPromnt(true);
        }
    }
}
