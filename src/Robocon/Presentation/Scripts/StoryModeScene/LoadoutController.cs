/*
 * Central controller of the loadout screen. It reads the stage's deck from Gamer into
 * DeckPanelModel and handles robot selection, removal and swapping by editing the GamerRobotModel
 * in each deck slot, then calling RebuildDeck. RebuildDeck turns the slots back into a family-id
 * array, saves it with Gamer.SetDeck and reassigns it to the panel model so the views redraw. AI
 * equip, unequip and swap go through AIService, whose callbacks re-enable the event system; on
 * success they also raise mainEvent and reload the deck.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using ThriftMasterData;
using System;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Services;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
    public class LoadoutController : MonoBehaviour
    {
        /// <summary>
        /// Raised from OnSuccess once an AI service call or popup reports success;
        /// GamerAILoadoutController listens to refresh its AI model.
        /// </summary>
        public event Action mainEvent;
        #region Fields

        [SerializeField]
		LoadoutModel _model;

		[SerializeField]
		DeckRobotPanelView deckView;

		[SerializeField]
		DeckPanelModel deckPanelModel;

        #endregion Fields
        #region Events


        private void Awake()
        {
			
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();	
			// Loaded in Awake and again on each OnEnable, so returning to the screen shows the
			// deck as Gamer currently holds it.
			deckPanelModel.deck = gamer.GetDeck (_model.Stage.Stage.DeckId);
        }

        void OnEnable()
        {
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();	
			deckPanelModel.deck = gamer.GetDeck (_model.Stage.Stage.DeckId);
        }

        #endregion Events

        #region Properties
        public LoadoutModel Loadout { get { return _model; } }

		#endregion Properties

		#region Functions
		/// <summary>
		/// Exchanges the robots held by two slots, then persists the new order. Example: slots
		/// holding robots 5 and 7 end up holding 7 and 5, and the deck's ids swap the same way.
		/// </summary>
		public void SwapRobots(GamerRobotModel robotA, GamerRobotModel robotB){
			GamerRobot tempBot = robotA.Robot;
			GamerRobot swapBot = robotB.Robot;
			robotA.SetModel (swapBot);
			robotB.SetModel (tempBot);
			RebuildDeck ();
		}

		public bool SelectRobot(GamerRobotModel robot){
			// Returns false with no change when the deck panel has no selected empty slot, which
			// DeckRobotPanelView sets only when the deck has a gap.
			if (deckPanelModel.SelectedRobotModel == null)
				return false;
			deckPanelModel.SelectedRobotModel.SetModel (robot.Robot);
			RebuildDeck ();
			return true;
		}

		/// <summary>
		/// Finds the deck slot whose robot has the same body id as the given robot, then clears
		/// that slot through the other overload.
		/// </summary>
		public void RemoveRobot(GamerRobotModel robotModel){
			GamerRobotModel gRobotModel = null;
			int i = 0;
			// If no slot holds a robot with this body id, i ends equal to Length and nothing is
			// removed.
			for (; i < deckView.DeckElements.Length; i++) {
				gRobotModel = deckView.DeckElements[i].GetComponent<GamerRobotModel>();

				GamerRobot robot = gRobotModel.Robot;
				if (robot != null && gRobotModel.Robot.RobotBodyId == robotModel.Robot.RobotBodyId) {
					break;
				}

			}
			if (i >= deckView.DeckElements.Length)
				return;
			RemoveRobot (deckView.DeckElements[i].GetComponent<SquadElementModel>(),gRobotModel);
		}

		/// <summary>
		/// Clears the slot's robot and rebuilds, so that slot's entry in the deck becomes 0.
		/// </summary>
		public void RemoveRobot(SquadElementModel squadModel, GamerRobotModel robotModel){
			robotModel.SetModel (null);
		 RebuildDeck ();
		}

		/// <summary>
		/// Writes each slot's robot back into the deck as a family id, or 0 for an empty slot, in
		/// slot order, so DeckElements and RobotBodyIds must line up index for index. Example:
		/// slots holding body 12 (family 3), nothing, and body 20 (family 5) give {3, 0, 5}.
		/// </summary>
		void RebuildDeck(){
			MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData> ();
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
			Robot master;
			for (int i = 0; i < deckView.DeckElements.Length; i++) {
				GamerRobot robot = deckView.DeckElements [i].GetComponent<GamerRobotModel> ().Robot;
				if (robot != null) {
					masterData.Robot.TryGetValue (robot.RobotBodyId, out master);
					// RobotBodyIds holds family ids once rebuilt, which matches the
					// HasRobotBody(FamilyId) checks in the list views.
					deckPanelModel.deck.RobotBodyIds [i] = master.FamilyId;
				} else {
					deckPanelModel.deck.RobotBodyIds [i] = 0;
				}
			}
			// Saved to Gamer before the redraw, so views that read the deck from Gamer see the new
			// order.
			gamer.SetDeck (_model.Stage.Stage.DeckId, deckPanelModel.deck);
			// Assigning the same deck raises the model event, so the panel views redraw from the
			// rebuilt ids.
			deckPanelModel.deck = deckPanelModel.deck;
		}
		/// <summary>
		/// Asks AIService to unequip the AI of this robot's family; the deck is rebuilt at once,
		/// without waiting for the callback.
		/// </summary>
		public void RemoveAI(SquadElementModel squadModel, GamerRobotModel robotModel){
			MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData> ();
			Robot master;
			masterData.Robot.TryGetValue (robotModel.Robot.RobotBodyId, out master);
			AIService.instance.Unequip (master.FamilyId, OnSuccess, OnError);
			RebuildDeck ();
		}
		/// <summary>
		/// Needs the robot slot that DeckAIPanelView selected, which is the first robot without an
		/// AI; if there is none, it returns.
		/// </summary>
		public void SelectAI(AIModel aimodel){
        DeckPanelModel panelModel = GetComponentInChildren<DeckPanelModel>();
		        if (panelModel.SelectedAIModel == null) {
				return;
		    }
		        // An AI with UserCount 0 is not equipped directly: the event system is re-enabled
		        // and ChangeAIPopup is pushed with OnSuccess as its callback.
		        if (aimodel.UserCount == 0) {
                Singleton<EventSystemController>.instance.SetSystemState (true);
				SingletonUnit<PopupSystemController>.instance.Push (
				new PopupRequestModel<AIChip> ("Popups/ChangeAIPopup",
				aimodel.AIMasterModel, OnSuccess));
		        return;
		    }
			MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData> ();
			Robot master;
			masterData.Robot.TryGetValue (panelModel.SelectedAIModel.Robot.RobotBodyId, out master);
			// Equips the chosen AI on the selected robot's family; OnSuccess or OnError then
			// re-enables the event system.
			AIService.instance.Equip (aimodel.AIMasterModel.Id, master.FamilyId, OnSuccess, OnError);
			RebuildDeck ();
		}

		public void SwapAI(GamerRobotModel robotA, GamerRobotModel robotB){
			// Swaps the AI between the two robots' families through the service, identified by
			// each robot's master FamilyId.
			AIService.instance.Swap (robotA.Robot.Master.FamilyId,robotB.Robot.Master.FamilyId, OnSuccess, OnError);
			RebuildDeck ();
		}
		private void OnSuccess(){
			// The deck is reloaded from Gamer only when a listener is attached to mainEvent.
			if (mainEvent != null) {
				mainEvent ();
				Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
				deckPanelModel.deck = gamer.GetDeck (_model.Stage.Stage.DeckId);
			}

			// The event system is re-enabled whether or not anyone listens to mainEvent.
			Singleton<EventSystemController>.instance.SetSystemState (true);
		}
		private void OnError(int errCode, string error){
			// On failure, the slots stay as rebuilt and only the event system is re-enabled.
			Singleton<EventSystemController>.instance.SetSystemState (true);
		}
		public void ShowAIDetails (AIChip chip)
		{
            // Opens the AI detail popup for a chip, with OnSuccess as its callback.
            SingletonUnit<PopupSystemController>.instance.Push (
                new PopupRequestModel<AIChip> ("Popups/AIDetailPopup",
                                                       chip, OnSuccess));
		}
		#endregion Functions
	}
}
