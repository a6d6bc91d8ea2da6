/*
 * Called with each robot list entry object and marks the entry as selected when the stage's
 * current deck already holds that robot's family.
 */
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Services;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
    public class RobotContentPopulator : MonoBehaviour
	{
		[SerializeField]
		LoadoutController _controller;

        /// <summary>
        /// Reads the robot from the GamerRobotModel found in objinst, so the entry must already
        /// hold a robot; the deck is fetched from Gamer by the stage's DeckId.
        /// </summary>
        public void ProcessGameObject(GameObject objinst)
        {			
			GamerRobotModel model = ComponentUtility.FindComponentBottom<GamerRobotModel> (objinst);
			GamerRobot gRobot = model.Robot;
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer> ();
			Deck deck = gamer.GetDeck (_controller.Loadout.Stage.Stage.DeckId);
			bool isSelected = deck.HasRobotBody (gRobot.Master.FamilyId);
			objinst.GetComponent<SquadElementModel> ().Selected = isSelected;
        }

       

    }

}
