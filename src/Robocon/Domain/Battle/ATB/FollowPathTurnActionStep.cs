/*
 * Moves one participant along a grid path as a turn step. The grid position is updated as soon as
 * Execute starts. The coroutine then yields null on each pass until the participant's locomotion
 * component reports that the move has finished. A participant without that component ends the step
 * right after the grid update. Equality and hashing cover source, path and speed.
 */
using System.Collections;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public class FollowPathTurnActionStep : ITurnActionStep
    {
        public readonly ParticipantRef source;
        public readonly GridPath path;
        public readonly float speed;

        public FollowPathTurnActionStep(
            ParticipantRef source,
            GridPath path,
            float speed = 4f)
        {
            // GridPath.Null is rejected because Execute and GetActionCell both read the path's
            // cells.
            if (path == GridPath.Null)
            {
                throw new System.ArgumentNullException("path");
            }
            this.source = source;
            this.path = path;
            this.speed = speed;
        }
        public IEnumerator Execute(IBattleSimulation simulation)
        {
            // The grid move comes first, so the participant already occupies the end cell while
            // the animation is still running.
            simulation.Grid.MoveParticipant(this.source, this.path);

            var sourceParticipant = simulation.GetParticipant(this.source);
            var locomotion = sourceParticipant.GetComponent<IATBLocomotionComponent>();
            if (locomotion == null)
            {
                yield break;
            }
            bool done = false;
            // The callback only sets the flag, and the loop below keeps the coroutine alive until
            // it fires.
            locomotion.FollowPath(this.path, this.speed, () => done = true);
            while (!done)
            {
                yield return null;
            }
        }

        public override int GetHashCode()
        {
            return this.source.GetHashCode() ^
                this.path.GetHashCode() ^
                this.speed.GetHashCode();
        }

        public override bool Equals(object other)
        {
            var typed = other as FollowPathTurnActionStep;
            if (typed == null)
            {
                return false;
            }
            return Equals(typed);
        }

        public bool Equals(FollowPathTurnActionStep other)
        {
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return
                this.source == other.source &&
                this.path == other.path &&
                this.speed == other.speed;
        }

        public override string ToString()
        {
            return string.Format("{0} FollowPath: {1}", this.source, this.path);
        }
    }
}
