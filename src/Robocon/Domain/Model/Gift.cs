/*
 * Holds a gift as read from server JSON. The raw Type and Value ints are reinterpreted as a
 * product type and a product id. Typed getters then fetch the matching record from the shared
 * MasterData held by SuperNovaModelManager. A getter returns null when the gift is of another type
 * or when its id is not in the table. Grade dispatches on the type to read the grade from
 * whichever record applies.
 */
using Newtonsoft.Json;
using ThriftMasterData;
using System;

namespace BridaFen.Robocon.Domain.Model
{
	public class Gift
	{
		public Gift()
		{
		}
		[JsonProperty("id")]
		public int Id { get; set; }
		[JsonProperty("type")]
		public int Type { get; set; }
		[JsonProperty("value")]
		public int Value { get; set; }
		[JsonProperty("quantity")]
		public int Quantity { get; set; }
		[JsonProperty("expireAt")]
		public int ExpireAt { get; set; }
		[JsonProperty("msg")]
		public String Msg { get; set; }
		[JsonProperty("receivedAt")]
		public int ReceivedAt { get; set; }
		[JsonProperty("extraResults")]
		public ExtraResult[] ExtraResults { get; set; }

		/// <summary>
		/// Value carries the product id, and every master data lookup below is keyed by it.
		/// </summary>
		public int ProductId { get { return Value; } }

		/// <summary>
		/// The cast does not check that Type is a defined enum member. An unknown number matches
		/// none of the getters below, so each returns null and Grade returns 0.
		/// </summary>
		public Const.ProductType ProductEnumType { get { return (Const.ProductType)Type; } }
		
		/// <summary>
		/// Returns null unless the gift is of type ASC. Otherwise it returns the ASC entry keyed by
		/// ProductId, or null when the table lacks that key. The other gift getters follow the same
		/// pattern with their own table.
		/// </summary>
		public ThriftMasterData.ASC ASCGift
		{
			get
			{
				if (ProductEnumType != Const.ProductType.ASC)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.ASC.ContainsKey(ProductId))
					return data.ASC[ProductId];
				return null;
			}
		}
		
		public ThriftMasterData.Item ItemGift 
		{ 
			get
			{
				if (ProductEnumType != Const.ProductType.Item)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.Item.ContainsKey(ProductId))
					return data.Item[ProductId];
				return null;
			}
		}
		
		public ThriftMasterData.Robot RobotGift 
		{ 
			get
			{
				if (ProductEnumType != Const.ProductType.Robot)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.Robot.ContainsKey(ProductId))
					return data.Robot[ProductId];
				return null;
			}
		}
		
		public ThriftMasterData.CoreModule CoreModuleGift 
		{ 
			get
			{
				if (ProductEnumType != Const.ProductType.CoreModule)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.CoreModule.ContainsKey(ProductId))
					return data.CoreModule[ProductId];
				return null;
			}
		}

		public ThriftMasterData.CoreSubmodule CoreSubmoduleGift 
		{ 
			get
			{
				if (ProductEnumType != Const.ProductType.CoreSubmodule)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.CoreSubmodule.ContainsKey(ProductId))
					return data.CoreSubmodule[ProductId];
				return null;
			}
		}
		
		/// <summary>
		/// Despite its name, this getter reads the RobotModule table and answers only for
		/// RobotModule gifts.
		/// </summary>
		public ThriftMasterData.RobotModule BodyPartGift 
		{ 
			get
			{
				if (ProductEnumType != Const.ProductType.RobotModule)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.RobotModule.ContainsKey(ProductId))
					return data.RobotModule[ProductId];
				return null;
			}
		}

		public ThriftMasterData.Pilot PilotGift 
		{ 
			get
			{
				if (ProductEnumType != Const.ProductType.Pilot)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.Pilot.ContainsKey(ProductId))
					return data.Pilot[ProductId];
				return null;
			}
		}
		
		public ThriftMasterData.PilotModule PilotModuleGift 
		{ 
			get
			{
				if (ProductEnumType != Const.ProductType.PilotModule)
					return null;
				var data = BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
				if(data.PilotModule.ContainsKey(ProductId))
					return data.PilotModule[ProductId];
				return null;
			}
		}

		/// <summary>
		/// Only robot, pilot, core module and core submodule gifts carry a grade, and every other
		/// type yields 0. Each case reads the grade straight from its getter, so it expects the id
		/// to be present in that master table.
		/// </summary>
		public int Grade
		{
			get
			{
				switch(ProductEnumType)
				{
				case Const.ProductType.Robot:
					var robot = RobotGift;
					return robot.Grade;
				case Const.ProductType.Pilot:
					var pilot = PilotGift;
					return pilot.Grade;
				case BridaFen.Robocon.Domain.Model.Const.ProductType.CoreModule:
					var coreModule = CoreModuleGift;
					return coreModule.Grade;
				case Const.ProductType.CoreSubmodule:
					var coreSubmodule = CoreSubmoduleGift;
					return coreSubmodule.Grade;
				default:
					return 0;
				}
			}
		}
	}
}
