/*
 * Keeps the DeckPanelModel in step with the Gamer. It subscribes to Gamer updates in Start, and on
 * each update and on re-enable it loads the deck for the current stage's DeckId into the model,
 * which redraws the bound views.
 */
using UnityEngine;
using BridaFen.Common;
using System;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
		public class GamerRobotLoadoutController : MonoBehaviour
		{
				#region Fields

				[SerializeField]
				DeckPanelModel _deckModel;
				Gamer gamer;
				#endregion Fields

				#region Events
				void Start ()
				{
						gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
						gamer.Subscribe (DeckUpdated);	
						_deckModel = ComponentUtility.FindComponentBottomUp<DeckPanelModel> (this);

				}

				void OnEnable ()
				{
						// gamer is only set once Start has run, so the first OnEnable, which Unity
						// calls before Start, does nothing.
						if (gamer != null)
								DeckUpdated (gamer);
				}

				#endregion Events

				#region Functions

				public void DeckUpdated (Gamer gamer)
				{
						if (_deckModel != null) {
								// The LoadoutModel is looked up on every call, so it must already
								// hold a stage when Gamer notifies.
								LoadoutModel loadoutModel = ComponentUtility.FindComponentBottomUp<LoadoutModel> (this);
								_deckModel.deck = gamer.GetDeck (loadoutModel.Stage.Stage.DeckId);
						}
				}

				void Destroy ()
				{
						gamer.Unsubscribe (DeckUpdated);
				}

				#endregion Functions
		}
}
