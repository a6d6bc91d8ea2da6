/*
 * Service that checks and triggers skills. It raises begin and end events with participants, and
 * pre- and post-trigger events with a ParticipantRef. It can cancel everything.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.ATB;

namespace BridaFen.Robocon.Domain.Battle.Skills
{

    public interface ISkillService
    {

        event Action<ISkill, IEnumerable<IBattleParticipant>> SkillBegan;

        event Action<ISkill, IEnumerable<IBattleParticipant>> SkillEnded;

        event Action<ISkill, ParticipantRef> PreSkillTriggered;

        event Action<ISkill, ParticipantRef> PostSkillTriggered;

		bool CanTrigger(ISkill skill);

		/// <summary>
		/// Takes the same arguments as ISkill.OnTriggered, plus an optional callback.
		/// </summary>
		void TriggerSkill(ISkill skill, ParticipantRef primaryTarget,
			CellPatternTransform transform, IEnumerable<ParticipantRef> targets,
            Action callback = null);

		void CancelAll();
	}
}
