/*
 * Wraps an extra result that has an integer type and an untyped contents payload. GetContents
 * converts that payload, through a JSON round trip, into one of the nested BaseContents
 * subclasses. Each subclass carries its own string type plus item, character, gear, soul or
 * currency values.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    public class ExtraResult
    {
        /// <summary>
        /// Although protected, this property is still read and written by Json.NET because of the
        /// JsonProperty attribute, so it is filled from the payload while staying hidden from other
        /// classes.
        /// </summary>
        [JsonProperty("type")]
        protected int type { get; set; }

        [JsonProperty("contents")]
        public object Contents { get; set; }

        /// <summary>
        /// The caller chooses which subclass to read, and nothing ties T to the payload, so a
        /// mismatched T simply leaves the unmatched fields at their defaults.
        /// </summary>
        public T GetContents<T>() where T : BaseContents
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(Contents));
        }

        /// <summary>
        /// Shared base that GetContents is constrained to; its string Type is separate from the
        /// outer integer type.
        /// </summary>
        public class BaseContents
        {
            [JsonProperty("type")]
            public string Type { get; set; }
        }

        public class ItemContents : BaseContents
        {
            [JsonProperty("itemId")]
            public int ItemId { get; set; }

            [JsonProperty("baseValue")]
            public int BaseValue { get; set; }

            [JsonProperty("earnValue")]
            public int EarnValue { get; set; }

            [JsonProperty("resultValue")]
            public int ResultValue { get; set; }
        }

        public class CharacterContents : BaseContents
        {
            [JsonProperty("charId")]
            public int CharId { get; set; }

            [JsonProperty("value")]
            public int Value { get; set; }
        }

        public class GearContents : BaseContents
        {
            [JsonProperty("uuid")]
            public int Uuid { get; set; }

            [JsonProperty("gearId")]
            public int GearId { get; set; }
        }

        public class SoulContents : BaseContents
        {
            [JsonProperty("uuid")]
            public int Uuid { get; set; }

            [JsonProperty("soulId")]
            public int SoulId { get; set; }
        }

        public class ASCContents : BaseContents
        {
            [JsonProperty("currencyId")]
            public int CurrencyId { get; set; }

            [JsonProperty("baseValue")]
            public int BaseValue { get; set; }

            [JsonProperty("earnValue")]
            public int EarnValue { get; set; }

            [JsonProperty("resultValue")]
            public int ResultValue { get; set; }
        }
    }
}
