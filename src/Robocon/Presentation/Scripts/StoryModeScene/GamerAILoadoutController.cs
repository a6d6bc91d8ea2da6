/*
 * Refreshes the AI model whenever LoadoutController raises mainEvent, which happens after an AI
 * equip, unequip or swap succeeds. The refresh re-sets AIModel with its current master data and
 * the current Gamer.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
		public class GamerAILoadoutController : MonoBehaviour
		{
				#region Fields

				[SerializeField]
				AIModel _aiModel;

				[SerializeField]
				LoadoutController _loadOutController;
				#endregion Fields

				#region Events

				void Start ()
				{
						// Both serialized fields are overwritten here by ComponentUtility lookups,
						// so values set in the inspector are replaced.
						_aiModel = ComponentUtility.FindComponentBottomUp<AIModel> (this);
						_loadOutController = ComponentUtility.FindComponentBottomUp<LoadoutController> (this);
						_loadOutController.mainEvent += RobotsUpdated;
				}

				#endregion Events

				#region Function

				public void RobotsUpdated ()
				{
						Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
						// Re-sets AIModel with its existing AIMasterModel and the Gamer fetched
						// now, so it reflects the AI changes just applied; the third argument is
						// null.
						_aiModel.SetModel (_aiModel.AIMasterModel, gamer, null);
				}

				void Destroy ()
				{
						_loadOutController.mainEvent -= RobotsUpdated;
				}

				#endregion Functions

		}
}
