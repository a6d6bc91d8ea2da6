/*
 * Shows or hides the robot and AI notification badges from the gamer's state when OnAllChecked is
 * called.
 */
using UnityEngine;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Scripts.CollectionScene
{
    public class GamerCollectionBadgeView : BaseGamerView
    {
        [SerializeField] private GameObject _robotBadge;
        [SerializeField] private GameObject _aiBadge;

        protected override void OnAllChecked(GamerModel model)
        {
            _robotBadge.SetActive(model.Gamer.HasRobotNotification());   
            // The AI badge shows when any AI is completed.
            _aiBadge.SetActive(model.Gamer.AnyAICompleted());
        }
    }
}
