/*
 * Holds one purchasable offer inside a gacha, read from JSON, with its price, claim limits and
 * time window. The getters turn raw ints into payment and offer enums and resolve the currency
 * record from master data. They also turn unix timestamps into DateTime values and remaining times
 * measured against the server clock from ServerTime.
 */
using Newtonsoft.Json;
using ThriftMasterData;
using Thrift.Protocol;
using System;
using UnityEngine;
using BridaFen.Supernova.Client;
using Thrift;

namespace BridaFen.Robocon.Domain.Model
{
	public class ServerGachaOffer
	{
		public ServerGachaOffer()
		{
		}
		[JsonProperty("id")]
		public int Id { get; set; }
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("description")]
		public string Description { get; set; }
		[JsonProperty("expireAt")]
		public long ExpireAt { get; set; }
		[JsonProperty("maxBatchOfferClaim")]
		public int MaxBatchOfferClaim { get; set; }
		[JsonProperty("displayOrder")]
		public int DisplayOrder { get; set; }
		[JsonProperty("showConfirmationPopup")]
		public string ShowConfirmationPopup { get; set; }
		[JsonProperty("startAt")]
		public long StartAt { get; set; }
		[JsonProperty("endAt")]
		public long EndAt { get; set; }
		[JsonProperty("startHour")]
		public int StartHour { get; set; }
		[JsonProperty("endHour")]
		public int EndHour { get; set; }
		[JsonProperty("currencyId")]
		public int CurrencyId { get; set; }
		[JsonProperty("priority")]
		public int Priority { get; set; }
		[JsonProperty("prefabFilepath")]
		public string PrefabFilepath { get; set; }
		[JsonProperty("gachaWeightId")]
		public int GachaWeightId { get; set; }
		[JsonProperty("price")]
		public int Price { get; set; }
		[JsonProperty("oldPrice")]
		public int OldPrice { get; set; }
		[JsonProperty("paymentType")]
		public int PaymentType { get; set; }
		[JsonProperty("offerClaimLimit")]
		public int OfferClaimLimit { get; set; }
		[JsonProperty("spinCount")]
		public int SpinCount { get; set; }
		[JsonProperty("nextOfferId")]
		public int NextOfferId { get; set; }
		[JsonProperty("offerClaimLimitType")]
		public int OfferClaimLimitType { get; set; }
		[JsonProperty("gachaId")]
		public int GachaId { get; set; }
		/// <summary>
		/// The JSON key availableSpinCount fills the property named AvailableClaimCount.
		/// </summary>
		[JsonProperty("availableSpinCount")]
		public int AvailableClaimCount { get; set; }
		[JsonProperty("previewsProducts")]
		public PreviewProduct[] PreviewProducts { get; set; }
		[JsonProperty("extras")]
		public GachaExtra[] Extras { get; set; }
		[JsonProperty("primary")]
		public bool Primary { get; set; }
		[JsonProperty("cooldown")]
		public int Cooldown { get; set; }
		[JsonProperty("type")]
		public int Type { get; set; }


		/// <summary>
		/// Both casts are unchecked, so a number outside the enum passes through as an undefined
		/// value.
		/// </summary>
		public Const.PaymentType Payment { get { return (Const.PaymentType)PaymentType; } }
		public Const.GachaOfferType OfferType { get { return (Const.GachaOfferType)Type; } }

		/// <summary>
		/// Hard-currency offers look up CurrencyId in the ASC table, and every other payment type
		/// looks it up in the Item table. The result is null when the id is absent. Returning TBase
		/// lets either Thrift record type come back through one property.
		/// </summary>
		public Thrift.Protocol.TBase CurrencyItem
		{
			get
			{
				MasterData masterData = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
				if(Payment == Const.PaymentType.HardCurrency)
				{
					if(masterData.ASC.ContainsKey(CurrencyId))
					{
						return masterData.ASC[CurrencyId];
					}
				}
				else
				{
					if(masterData.Item.ContainsKey(CurrencyId))
					{
						return masterData.Item[CurrencyId];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Cooldown is read as a unix timestamp. A cooldown ending 100 seconds from now gives
		/// 00:01:40, and the span is negative once that moment has passed.
		/// </summary>
		public TimeSpan CooldownETA
		{
			get
			{
				var otherTime = ServerTime.UnixTimeStampToDateTime(Cooldown);
				var nowTime = ServerTime.CurrentServerTimeUTC;
				return otherTime - nowTime;
			}
		}

		/// <summary>
		/// Starts from midnight of the current UTC date, then adds hour hours and the offset
		/// configured as gacha_timezone_offset. For example, hour 9 with offset -9 gives midnight
		/// of today. double.Parse throws if that configured value is not a number.
		/// </summary>
		public static DateTime GetDailyStartTime(int hour)
		{
			TimeSpan hourSpan = TimeSpan.FromHours((double)hour);
			TimeSpan timeZoneOffset = TimeSpan.FromHours(double.Parse(KeyValue.GetValue("gacha_timezone_offset")));
			return new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day) + hourSpan + timeZoneOffset;
		}
		public DateTime StartTime
		{
			get
			{
				return ServerTime.UnixTimeStampToDateTime(StartAt);
			}
		}

		public DateTime EndTime
		{
			get
			{
				return ServerTime.UnixTimeStampToDateTime(EndAt);
			}
		}

		/// <summary>
		/// A StartAt or EndAt of 0 leaves that side open. Both bounds are exclusive: with StartAt
		/// 1000 and EndAt 0, the offer is unavailable at now 1000 and available at 1001.
		/// </summary>
		public bool IsAvailableTerm
		{
			get
			{
				var now = ServerTime.CurrentServerUnixTime;
				return (StartAt == 0 || StartAt < now) && (EndAt == 0 || EndAt > now);
			}
		}

		/// <summary>
		/// Returns -1 when EndAt is 0. Otherwise it returns EndAt minus the current server unix
		/// time, which turns negative after the offer ends.
		/// </summary>
		public long TimeLeft
		{
			get
			{
				if (EndAt == 0)
					return -1;
				else
					return EndAt - ServerTime.CurrentServerUnixTime;
			}
		}
	}
}
