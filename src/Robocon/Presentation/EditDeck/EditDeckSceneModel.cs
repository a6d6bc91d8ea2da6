/*
 * Holds the settings for a deck-editing scene: which deck of the current Gamer to edit, plus
 * optional enemy affinity weights, deck limit and stage, and the callback to run when a deck is
 * chosen. Campaign decks are keyed by their number as text, and other deck types by
 * Const.DeckTypeID. There are two callback shapes, a plain deck callback and one that also takes
 * an energy value, and BattleAction routes to whichever one was given.
 */
using System;

using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;

using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.EditDeck
{
	public class EditDeckSceneModel
	{
		Action<Deck> _deckPick;
		Action<Deck, int> _argumentedDeckPick;
		string _deckID;

		EditDeckSceneModel(string deckID, Action<Deck> onPicked, IAffinityWeights enemyAffinityWeights = null, DeckLimit decklimit = null, Stage stage = null)
		{
			_deckPick = onPicked;
			_deckID = deckID;
			EnemyAffinityWeights = enemyAffinityWeights;
			MultiButton = false;

			DeckLimit = decklimit;
			Stage = stage;
		}

		public EditDeckSceneModel(int deckID, Action<Deck> onPicked, IAffinityWeights enemyAffinityWeights = null, DeckLimit decklimit = null, Stage stage = null)
			: this(deckID.ToString(), onPicked, enemyAffinityWeights, decklimit, stage)
		{
			this.DeckType = DeckType.CAMPAIGN;
		}

		public EditDeckSceneModel(DeckType deckType, Action<Deck> onPicked, IAffinityWeights enemyAffinityWeights = null, DeckLimit decklimit = null, Stage stage = null)
			: this(Const.DeckTypeID[deckType], onPicked, enemyAffinityWeights, decklimit, stage)
		{
			this.DeckType = deckType;
		}

		/// <summary>
		/// Only this constructor stores the two-argument callback and sets MultiButton true; the
		/// others leave it false.
		/// </summary>
		public EditDeckSceneModel(DeckType deckType, Action<Deck, int> onPicked, IAffinityWeights enemyAffinityWeights = null, DeckLimit decklimit = null, Stage stage = null)
		{
			_argumentedDeckPick = onPicked;
			_deckID = Const.DeckTypeID[deckType];
			EnemyAffinityWeights = enemyAffinityWeights;
			this.DeckType = deckType;
			MultiButton = true;

			DeckLimit = decklimit;
			Stage = stage;
		}

		public DeckLimit DeckLimit { get; private set; }

		public DeckType DeckType { get; private set; }

		public string DeckID { get { return _deckID; } }

		/// <summary>
		/// The deck is looked up by the stored id on each read and is not cached.
		/// </summary>
		public Deck CurrentDeck
		{
			get
			{
				Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
				return gamer.GetDeck(_deckID);
			}
		}

		public bool MultiButton { get; private set; }

		public Stage Stage { get; private set; }

		public IAffinityWeights EnemyAffinityWeights { get; private set; }

		/// <summary>
		/// energy defaults to -1 when the caller passes none; the plain callback never receives it.
		/// </summary>
		public void BattleAction(Deck deck, int energy=-1)
		{
			if(_argumentedDeckPick != null)
			{
				_argumentedDeckPick(deck, energy);
			}
			else
			{
				_deckPick(deck);
			}
		}
	}
}
