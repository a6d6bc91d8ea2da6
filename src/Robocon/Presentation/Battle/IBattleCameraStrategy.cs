/*
 * Camera strategy with settable config and focus, set up for a battle, ticked with delta time,
 * then torn down.
 */
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Battle
{
    public interface IBattleCameraStrategy
    {
        BattleCameraConfiguration Config { get; set; }
        IBattleParticipant Focus { get; set; }
        void Setup(Domain.Battle.Battle battle);
        void Tick(float deltaTime);
        void Teardown();
    }
}
