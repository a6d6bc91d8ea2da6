using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.App.Scenes.Controllers;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Tutorial
{
    /// <summary>
    /// Sits on the battle scene's controller object (or below it) so that the battle tutorial
    /// conditions can find the running battle's teams in the current scene.
    /// </summary>
    public class BattleModel : MonoBehaviour
    {
        /// <summary>
        /// The participants of one team in the current wave; empty while no battle runs.
        /// </summary>
        public IEnumerable<IBattleParticipant> GetTeam(int teamId)
        {
            var controller = GetComponentInParent<IBattleSceneController>();
            if (controller == null || controller.Battle == null || controller.Battle.CurrentWave == null)
            {
                return Enumerable.Empty<IBattleParticipant>();
            }
            return controller.Battle.GetParticipants().Where(p => p.TeamID == teamId);
        }
    }
}
