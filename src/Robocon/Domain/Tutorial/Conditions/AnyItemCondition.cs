/*
 * Passes when the loaded gamer owns a positive quantity of any item ID parsed once from Param.
 * Each call checks those IDs in order against the gamer's item dictionary.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	using BridaFen.Common;
	using ThriftMasterData;
	using BridaFen.Robocon.Domain.Model;

	public class AnyItemCondition : BaseTutorialCondition
	{
		private string[] _itemIds;

		public override ConditionType Type
		{
			get { return ConditionType.AnyItem; }
		}

		public AnyItemCondition(TutorialCondition model)
		{
			this.SetModel(model);

			if (model == null)
				return;

			if(string.IsNullOrEmpty(_model.Param))
				return;

			_itemIds = this.CleanArray(_model.Param);
		}

		public override bool IsConditionMet()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if (gamer == null)
				return false;

			// A null or empty Param leaves no IDs, so any loaded gamer passes.
			if(_itemIds == null || _itemIds.Length <= 0)
				return true;

			for (int i = 0; i < _itemIds.Length; i++)
			{
				var itemId = _itemIds[i];
				if (gamer.Items.ContainsKey(itemId) && gamer.Items[itemId].Quantity > 0)
					return true;
			}

			return false;
		}
	}
}
