/*
 * Holds a gacha as described by server JSON, including its offers and its featured and general
 * preview buckets. Banner and GachaData resolve the matching StoreBanner and Gacha records from
 * the shared MasterData on every access, and return null when the key is absent.
 * CompareByBannerDisplayOrder lets a list of gachas be sorted by the display order of their
 * banners.
 */
using Newtonsoft.Json;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Model
{
	public class ServerGacha
	{
		public ServerGacha()
		{
		}
		[JsonProperty("id")]
		public int Id { get; set; }
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("bgImageId")]
		public int BgImageId { get; set; }
		[JsonProperty("cellBgImageId")]
		public int CellBgImageId { get; set; }
		[JsonProperty("description")]
		public string Description { get; set; }
		[JsonProperty("gachaType")]
		public int GachaType { get; set; }
		[JsonProperty("startAt")]
		public int StartAt { get; set; }
		[JsonProperty("endAt")]
		public int EndAt { get; set; }
		[JsonProperty("expireAt")]
		public int ExpireAt { get; set; }
		[JsonProperty("displayOrder")]
		public int DisplayOrder { get; set; }
		[JsonProperty("gachaTab")]
		public string GachaTab { get; set; }
		[JsonProperty("gachaOffers")]
		public ServerGachaOffer[] GachaOffers { get; set; }
		[JsonProperty("featured")]
		public bool Featured { get; set; }
		[JsonProperty("VIPLevelReq")]
		public int VIPLevelReq { get; set; }
		[JsonProperty("storeBannerID")]
		public int StoreBannerID { get; set; }
		[JsonProperty("featuredBucketIDs")]
		public PreviewProduct[] FeaturedBucketIDs { get; set; }
		[JsonProperty("generalBucketIDs")]
		public PreviewProduct[] GeneralBucketIDs { get; set; }


		/// <summary>
		/// Nothing is cached, so each read repeats the dictionary lookup against whatever
		/// MasterData is current.
		/// </summary>
		public StoreBanner Banner
		{
			get
			{
				MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
				if (masterData.StoreBanner.ContainsKey (StoreBannerID))
				{
					return masterData.StoreBanner[StoreBannerID];
				}
				else
				{
					return null;
				}
			}
		}


		/// <summary>
		/// Fits the shape of a Comparison delegate. A null gacha sorts before any non-null one; for
		/// example, comparing null with g1 gives -1. Two non-null gachas are ordered by their
		/// banners, either of which may be null when StoreBannerID is missing from master data.
		/// </summary>
		public static int CompareByBannerDisplayOrder(ServerGacha gachaA, ServerGacha gachaB)
		{
			if (gachaA == null && gachaB == null)
				return 0;

			if (gachaA == null)
				return -1;

			if (gachaB == null)
				return 1;

			return StoreBanner_Extensions.CompareByDisplayOrder(gachaA.Banner, gachaB.Banner);
		}

		/// <summary>
		/// Keyed by this gacha's own Id rather than by a separate field.
		/// </summary>
		public ThriftMasterData.Gacha GachaData
		{
			get
			{
				MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
				if(masterData.Gacha.ContainsKey(Id))
				{
					return masterData.Gacha[Id];
				}
				return null;
			}
		}	
	}
}
