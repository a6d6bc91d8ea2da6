/*
 * GetRef turns a participant into its ParticipantRef value, giving ParticipantRef.Null for a null
 * participant instead of dereferencing it.
 */
namespace BridaFen.Robocon.Domain.Battle {
    public static class IBattleParticipant_Extension {
        public static ParticipantRef GetRef(this IBattleParticipant self) {
            if (self == null) {
                return ParticipantRef.Null;
            }

            return new ParticipantRef(self);
        }
    }
}
