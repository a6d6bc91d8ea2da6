/*
 * Participant component that keeps a looping block effect and a Blocking flag in step with the
 * participant's BlockBegan and BlockEnded events. Setup stores the participant. StartExecution
 * resolves the body, creates the loop effect from the preset and subscribes to both events.
 * StopExecution unsubscribes and disposes the effect, so StartExecution must come after Setup and
 * before StopExecution.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class BlockComponent : IBattleParticipantComponent
    {
        public const string BLOCK_FX = "_block";
        public const string BLOCK_LOOP_FX = "_blockLoop";

        readonly IFXPreset _fxPreset;
        BattleParticipant _participant;
        IBodyComponent _body;
        IFX _loopFX;

        public BlockComponent(IFXPreset fxPreset)
        {
            _fxPreset = fxPreset;
        }

        public bool Blocking { get; private set; }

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
            _body = _participant.GetComponent<IBodyComponent>();
            IFXAsset fx = _fxPreset?.GetFX(BLOCK_LOOP_FX);
            // With no preset no effect is created, and the handlers only toggle Blocking. When
            // there is a preset, the effect is attached to the body resolved just above.
            _loopFX = _fxPreset == null
                ? null
                : _participant.Battle.fxFactory.Create(fx, p: null, _body);
            _participant.BlockBegan += HandleBlockBegan;
            _participant.BlockEnded += HandleBlockEnded;
        }

        public void Tick(float deltaTime)
        {
        }

        public void StopExecution()
        {
            _participant.BlockBegan -= HandleBlockBegan;
            _participant.BlockEnded -= HandleBlockEnded;
            if (_loopFX != null)
            {
                _loopFX.Dispose();
                _loopFX = null;
            }
            _body = null;
        }

        void HandleBlockBegan()
        {
            Blocking = true;
            _loopFX?.Play();
        }

        void HandleBlockEnded()
        {
            Blocking = false;
            _loopFX?.Stop();
        }
    }
}
