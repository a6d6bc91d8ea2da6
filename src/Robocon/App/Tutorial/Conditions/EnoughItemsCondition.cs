/*
 * Tutorial check that the gamer holds at least a configured quantity of one item, looked up by id
 * in the gamer's Items.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughItemsCondition : BaseTutorialCondition {
		private string _itemId;
		private int _quantity;

		public EnoughItemsCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			string[] parameters = CleanArray(_model.Param);
			// Param must yield the item id then the quantity; with fewer than two entries, both
			// keep their defaults.
			if (parameters.Length < 2) { return; }

			_itemId = parameters[0];
			_quantity = ConvertToInt(parameters[1]);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughItems; }
		}
		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			// Missing items fail even when the required quantity is 0.
			if (!gamer.Items.ContainsKey(_itemId)) {
				return false;
			}
			GamerItem item = gamer.Items[_itemId];

			return item.Quantity >= _quantity;
		}
	}
}
