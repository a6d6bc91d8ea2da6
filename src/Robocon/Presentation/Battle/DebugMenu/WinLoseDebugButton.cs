/*
 * Debug buttons that end the current wave at once by dealing each living unit on the losing side
 * damage equal to its remaining health. The opponent is the first team in the wave that is not the
 * player team.
 */
using System.Linq;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.DebugMenu
{
    public class WinLoseDebugButton : MonoBehaviour
    {
        private BattleSceneController _sceneController;

        private void Awake()
        {
            _sceneController = FindObjectOfType<BattleSceneController>();
        }

        public void Lose()
        {
            FinishWave(_sceneController.Battle.CurrentWave.teams.Where(t => t != _sceneController.Battle.PlayerTeam).FirstOrDefault(), _sceneController.Battle.PlayerTeam);
        }

        public void Win()
        {
            FinishWave(_sceneController.Battle.PlayerTeam, _sceneController.Battle.CurrentWave.teams.Where(t => t != _sceneController.Battle.PlayerTeam).FirstOrDefault());
        }

        public void FinishWave(Team winningTeam, Team losingTeam)
        {
            IBattleParticipant[] winningUnits = winningTeam.LivingParticipants.ToArray();
            IBattleParticipant[] losingUnits = losingTeam.LivingParticipants.ToArray();
            for (int i = 0; i < losingUnits.Length; i++)
            {
                // Attackers are assigned round-robin, so with 2 winners and 5 losers, losers 0 to
                // 4 are credited to winners 0, 1, 0, 1, 0. At least one living winner is required,
                // because the modulo divides by winningUnits.Length.
                IBattleParticipant attacker = winningUnits[i % winningUnits.Length];
                IBattleParticipant target = losingUnits[i];

                var damageInfo = new HardDamageInfo()
                {
                    Source = attacker,
                    Target = target,
                    Damage = target.RemainingHealth,
                };
                // The target takes the damage before the attacker is credited with the same info.
                target.ReceiveDamage(damageInfo);
                attacker.GrantDamage(damageInfo);
            }
        }
    }
}
