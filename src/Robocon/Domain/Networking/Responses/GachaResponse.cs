/*
 * GachaResponse reads a gacha sync reply: available gachas keyed by string, the requested gacha,
 * and the main and extra draw results. It also exposes two arrays derived from these, each built
 * once on first read and then cached. AvailableGachas wraps the same kind of dictionary and
 * answers lookups: an offer by id, whether a free offer can be claimed now, the remaining
 * free-offer cooldowns, the gachas featuring a given product, and a gacha by id. Both classes scan
 * the dictionary values linearly and match on object fields, never on the dictionary keys.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Supernova.Client;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class GachaResponse : SyncResponse
    {
        [JsonProperty("availableGachas")]
        public Dictionary<string, ServerGacha> AvailableGachas { get; set; }

        [JsonProperty("gacha")]
        public ServerGacha RequestedGacha { get; set; }

        [JsonProperty("gachaResult")]
        public ServerGachaResult[] GachaResults { get; set; }

        [JsonProperty("gachaExtraResult")]
        public ServerGachaResult[] GachaExtraResults { get; set; }


        /// <summary>
        /// Built on first read and never rebuilt, so later changes to AvailableGachas are not
        /// reflected here.
        /// </summary>
        private ServerGacha[] _sortedGachas;
        /// <summary>
        /// Built on first read and never rebuilt, so later changes to either result array are not
        /// reflected here.
        /// </summary>
        private ServerGachaResult[] _fullResult;

        public ServerGacha[] SortedGachas
        {
            get
            {
                if (_sortedGachas != null)
                {
                    return _sortedGachas;
                }
                // AvailableGachas must be set before this is read.
                _sortedGachas = new ServerGacha[AvailableGachas.Count];
                var i = 0;
                foreach (var gacha in AvailableGachas.Values)
                {
                    _sortedGachas[i++] = gacha;
                }
                // Sorts the cached array in place with ServerGacha.CompareByBannerDisplayOrder.
                Array.Sort(_sortedGachas, ServerGacha.CompareByBannerDisplayOrder);
                return _sortedGachas;
            }
        }

        public ServerGachaResult[] FullResult
        {
            get
            {
                // Main results come first, then extra results, and a null array counts as empty.
                // For example, 10 main results and 1 extra give 11 entries, with the extra at
                // index 10.
                if (_fullResult == null)
                {
                    var len = 0;
                    var extra = 0;
                    if (GachaResults != null)
                    {
                        len = GachaResults.Length;
                    }
                    if (GachaExtraResults != null)
                    {
                        extra += GachaExtraResults.Length;
                    }
                    _fullResult = new ServerGachaResult[len + extra];
                    if (GachaResults != null)
                    {
                        GachaResults.CopyTo(_fullResult, 0);
                    }
                    if (GachaExtraResults != null)
                    {
                        GachaExtraResults.CopyTo(_fullResult, len);
                    }
                }
                return _fullResult;
            }
        }

        /// <summary>
        /// Returns the first offer with a matching Id across all gachas, in dictionary enumeration
        /// order, or null if none matches.
        /// </summary>
        public ServerGachaOffer GetOfferFromList(int id)
        {
            if (AvailableGachas == null)
            {
                return null;
            }
            foreach (ServerGacha gacha in AvailableGachas.Values)
            {
                if (gacha.GachaOffers == null)
                {
                    continue;
                }
                foreach (ServerGachaOffer offer in gacha.GachaOffers)
                {
                    if (offer.Id == id)
                    {
                        return offer;
                    }
                }
            }
            return null;
        }



        /// <summary>
        /// Finds the gacha named by oldOffer.GachaId and returns its first offer with the same
        /// DisplayOrder as oldOffer. This locates whichever offer holds that display slot in this
        /// response. oldOffer must not be null.
        /// </summary>
        public ServerGachaOffer GetNextOfferFromList(ServerGachaOffer oldOffer)
        {
            if (AvailableGachas == null)
            {
                return null;
            }
            foreach (ServerGacha gacha in AvailableGachas.Values)
            {
                if (gacha.Id != oldOffer.GachaId)
                {
                    continue;
                }
                if (gacha.GachaOffers == null)
                {
                    continue;
                }

                foreach (ServerGachaOffer offer in gacha.GachaOffers)
                {
                    if (offer.DisplayOrder == oldOffer.DisplayOrder)
                    {
                        return offer;
                    }
                }
            }
            return null;
        }


    }
    public class AvailableGachas
    {
        /// <summary>
        /// Keeps the given dictionary reference rather than a copy.
        /// </summary>
        public AvailableGachas(Dictionary<string, ServerGacha> gachas)
        {
            Gachas = gachas;
        }

        public Dictionary<string, ServerGacha> Gachas { get; set; }

        public ServerGachaOffer GetOfferFromList(int id)
        {
            if (Gachas == null)
            {
                return null;
            }
            foreach (ServerGacha gacha in Gachas.Values)
            {
                if (gacha.GachaOffers == null)
                {
                    continue;
                }
                foreach (ServerGachaOffer offer in gacha.GachaOffers)
                {
                    if (offer.Id == id)
                    {
                        return offer;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Returns true on the first offer that costs nothing, has claims left and whose cooldown
        /// is zero or less. Unlike GetOfferFromList, this requires Gachas to be set.
        /// </summary>
        public bool IsFreeGachaAvailable()
        {
            foreach (ServerGacha gacha in Gachas.Values)
            {
                if (gacha.GachaOffers == null)
                {
                    continue;
                }
                foreach (ServerGachaOffer offer in gacha.GachaOffers)
                {
                    if (offer.Price != 0)
                    {
                        continue;
                    }
                    if (offer.AvailableClaimCount == 0)
                    {
                        continue;
                    }
                    if (offer.CooldownETA.TotalSeconds > 0)
                    {
                        continue;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same filter as IsFreeGachaAvailable but collects only the offers still cooling
        /// down. Ready offers are excluded, so an empty list means none are waiting.
        /// </summary>
        public List<float> GetCooldowns()
        {
            List<float> cooldowns = new List<float>();
            foreach (ServerGacha gacha in Gachas.Values)
            {
                if (gacha.GachaOffers == null)
                {
                    continue;
                }
                foreach (ServerGachaOffer offer in gacha.GachaOffers)
                {
                    if (offer.Price != 0)
                    {
                        continue;
                    }
                    if (offer.AvailableClaimCount == 0)
                    {
                        continue;
                    }

                    if (offer.CooldownETA.TotalSeconds > 0)
                    {
                        cooldowns.Add((float)offer.CooldownETA.TotalSeconds);
                    }

                }
            }
            // Ascending order, so the first element is the soonest cooldown to expire.
            cooldowns.Sort();
            return cooldowns;
        }

        public List<ServerGacha> GetGachas(Const.ProductType type, int productId)
        {
            List<ServerGacha> gachasList = new List<ServerGacha>();
            foreach (ServerGacha gacha in Gachas.Values)
            {
                // A gacha counts as disabled only when both StartAt and EndAt are non-zero and the
                // server time falls outside them. A zero in either means always shown. For
                // example, with StartAt 100, EndAt 200 and the time at 250, it is disabled.
                bool disabled = (gacha.StartAt != 0) && (gacha.EndAt != 0) && (gacha.EndAt < ServerTime.CurrentServerUnixTime || gacha.StartAt > ServerTime.CurrentServerUnixTime);
                if (disabled)
                {
                    continue;
                }
                // A product matches when both its type and its ProductId equal the arguments. The
                // featured list and the general list are checked in separate loops.
                foreach (var previewProduct in gacha.FeaturedBucketIDs)
                {
                    if (previewProduct.ProductType == (int)type &&
                         previewProduct.ProductId == productId)
                    {
                        gachasList.Add(gacha);
                        break;
                    }
                }
                foreach (var previewProduct in gacha.GeneralBucketIDs)
                {
                    if (previewProduct.ProductType == (int)type &&
                         previewProduct.ProductId == productId)
                    {
                        gachasList.Add(gacha);
                        break;
                    }
                }
            }
            return gachasList;
        }

        /// <summary>
        /// Matches on gacha.Id rather than on the dictionary key.
        /// </summary>
        public ServerGacha GetGacha(int gachaId)
        {
            foreach (ServerGacha gacha in Gachas.Values)
            {
                if (gacha.Id == gachaId)
                {
                    return gacha;
                }
            }
            return null;
        }

        public bool ContainsGacha(int gachaId)
        {
            return !(GetGacha(gachaId) == null);
        }
    }
}
