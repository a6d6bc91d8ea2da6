/*
 * Shows targeting effects on the targets of a participant's user-interactable skill each time that
 * skill triggers a phase. Same-team targets get the ally effect and all others get the enemy
 * effect. StartExecution caches the battle's effect factory and subscribes to the skill;
 * StopExecution unsubscribes, so Setup must come first.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class RobotSkillTargetingReticle : IBattleParticipantComponent
    {
        private readonly IFXAsset _allyTargetFX;
        private readonly IFXAsset _enemyTargetFX;
        private BattleParticipant _participant;
        private IFXFactory _fxFactory;

        public RobotSkillTargetingReticle(IFXAsset allyTargetFX, IFXAsset enemyTargetFX)
        {
            _allyTargetFX = allyTargetFX;
            _enemyTargetFX = enemyTargetFX;
        }

        public void Setup(BattleParticipant participant)
        {
            _participant = participant;
        }

        public void Teardown()
        {
            _participant = null;
        }

        public void StartExecution()
        {
            // Participants without such a skill never subscribe and never get a factory.
            if (_participant.userInteractableSkill == null)
            {
                return;
            }

            // Cached here because the handler uses it and StopExecution clears it.
            _fxFactory = _participant.Battle.fxFactory;
            _participant.userInteractableSkill.PhaseTriggered += HandlePhaseTriggered;
        }

        public void Tick(float deltaTime)
        {
        }

        public void StopExecution()
        {
            _fxFactory = null;
            if (_participant.userInteractableSkill == null)
            {
                return;
            }
            
            _participant.userInteractableSkill.PhaseTriggered -= HandlePhaseTriggered;
        }

        private void HandlePhaseTriggered(Skill skill, SkillPhaseModel phase, IEnumerable<BattleParticipant> targets)
        {
            if (targets == null )
            {
                return;
            }
            
            // Targets without a body component are skipped, since the effect is attached to the
            // body.
            foreach (BattleParticipant target in targets)
            {
                IBodyComponent body = target.GetComponent<IBodyComponent>();
                if (body == null)
                {
                    continue;
                }

                // Team equality alone decides the effect, so the participant itself counts as an
                // ally.
                if (target.Team == _participant.Team)
                {
                    _fxFactory.Create(_allyTargetFX, body);
                }
                else
                {
                    _fxFactory.Create(_enemyTargetFX, body);
                }
            }
        }
    }
}
