/*
 * Creates a robot skill or a pilot skill for a participant, with the overload chosen by the model
 * type.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public interface ISkillFactory
    {
        IRobotSkill Create(ParticipantRef participant, RobotSkillModel model);

        IPilotSkill Create(ParticipantRef participant, PilotSkillModel model);
    }
}
