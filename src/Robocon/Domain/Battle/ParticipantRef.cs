/*
 * Identifies a battle participant by value as a pair of team ID and slot ID, so it can be stored,
 * compared and hashed without holding the participant object. Equality compares both numbers, and
 * the == and != overloads also compare directly against an IBattleParticipant's TeamID and Slot,
 * on either side.
 */
namespace BridaFen.Robocon.Domain.Battle {
    /// <summary>
    /// IBattleParticipantを表すValueType.
    /// </summary>
    public struct ParticipantRef {
        /// <summary>
        /// 所属するチームのID
        /// </summary>
        public readonly int teamId;

        /// <summary>
        /// チームの中でのスロットID
        /// </summary>
        public readonly int slotId;

        public ParticipantRef(int teamId, int slotId) {
            this.teamId = teamId;
            this.slotId = slotId;
        }

        /// <summary>
        /// Copies TeamID and Slot, so participant must not be null; GetRef covers the null case.
        /// </summary>
        public ParticipantRef(IBattleParticipant participant) : this(participant.TeamID, participant.Slot) { }
        
        /// <summary>
        /// 未設定時のインスタンス
        /// </summary>
        public static readonly ParticipantRef Null = new ParticipantRef(-1, -1);

        /// <inheritdoc/>
        public override bool Equals(object other) {
            // 型がParticipantRefであれば、等値を比較
            return other is ParticipantRef && this.Equals((ParticipantRef) other);
        }

        public bool Equals(ParticipantRef other) {
            return (this.teamId == other.teamId) && (this.slotId == other.slotId);
        }

        public bool Equals(IBattleParticipant other) {
            // other must be non-null, because its TeamID and Slot are read directly.
            return teamId == other.TeamID && slotId == other.Slot;
        }

        /// <inheritdoc />
        public override int GetHashCode() {
            // 上位16bitをteamId、下位16bitをslotIdとして扱う。
            return teamId << 16 | slotId & 0xffff;
        }

        /// <summary>
        /// Writes team, then slot: team 2, slot 5 gives "2:5", and Null gives "-1:-1".
        /// </summary>
        public override string ToString() {
            return $"{teamId}:{slotId}";
        }

        #region ParticipantRef struct のオペレータオーバーライド

        public static bool operator ==(ParticipantRef p1, ParticipantRef p2) {
            return p1.Equals(p2);
        }

        public static bool operator !=(ParticipantRef p1, ParticipantRef p2) {
            return !p1.Equals(p2);
        }

        public static bool operator ==(ParticipantRef p1, IBattleParticipant p2) {
            return p1.Equals(p2);
        }

        public static bool operator !=(ParticipantRef p1, IBattleParticipant p2) {
            return !p1.Equals(p2);
        }

        public static bool operator ==(IBattleParticipant p1, ParticipantRef p2) {
            // With the participant on the left, the arguments are swapped so the ParticipantRef's
            // own Equals does the comparison; the result matches the other argument order.
            return p2.Equals(p1);
        }

        public static bool operator !=(IBattleParticipant p1, ParticipantRef p2) {
            return !p2.Equals(p1);
        }

        #endregion
    }
}
