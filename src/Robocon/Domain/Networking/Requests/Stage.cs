/*
 * Campaign and store request bodies: starting a stage with a deck, reporting its result, raiding a
 * stage, resetting daily clear counts and fetching stores. Only the two daily reset classes
 * declare IRequest. The mode reset is the only one built through a constructor; the others use
 * settable properties.
 */
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class CampaignStartRequest
	{
		
		[JsonProperty("stage_id")]
		public int StageId { get; set; }
		[JsonProperty("deck")]
		public Deck Deck { get; set; }

		public string path
		{
			get
			{
				return "/stage/start";
			}
		}
	}

	public class CampaignCompleteRequest
	{
		[JsonProperty("kills")]
		public int Kills { get; set; }
		[JsonProperty("kia")]
		public int KIA { get; set; }
		[JsonProperty("time")]
		public int Time { get; set; }
		[JsonProperty("battleStatus")]
		public int BattleSttaus {get; set; }
		[JsonProperty("playerUsedSkills")]
		public System.Collections.Generic.Dictionary<int, int> PlayerUsedSkills = new System.Collections.Generic.Dictionary<int, int>();
		public string path
		{
			get
			{
				return "/stage/complete";
			}
		}
	}

	public class CampaignRaidRequest
	{

		[JsonProperty("stage_id")]
		public int StageId { get; set; }

		[JsonProperty("count")]
		public int Count { get; set; }

		public string path
		{
			get
			{
				return "/raid/perform";
			}
		}
	}

	public class DailyStageClearResetRequest : IRequest
	{
		[JsonProperty("stage_id")]
		public int StageId { get; set; }

		public string path
		{
			get
			{
				return "/dailyprogress/stage/clear/reset";
			}
		}
	}

    public class DailyModeClearResetRequest : IRequest
    {
        [JsonProperty("mode_id")]
        public int ModeId { get; set; }

        public string path
        {
            get
            {
                return "/dailyprogress/mode/clear/reset";
            }
        }

        /// <summary>
        /// This is the only constructor, so the mode id must be given when the request is built.
        /// The property stays publicly settable afterwards.
        /// </summary>
        public DailyModeClearResetRequest(int id)
        {
            ModeId = id;
        }
    }

    public class GetAvailableStoresRequest
	{
		public string path
		{
			get
			{
				return "/store/available";
			}
		}
	}

	public class GetStoreItemsRequest
	{
		[JsonProperty("store_id")]
		public int StoreId { get; set; }

		public string path
		{
			get
			{
				return "/store/items";
			}
		}
	}
}
