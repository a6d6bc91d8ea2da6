/*
 * Runs several turn steps one after another as a single step. Execute drives each inner coroutine
 * by hand and yields null once for every inner yield, so the sequence lasts as long as its parts
 * combined. The hash is computed once from the steps, and equality compares the steps in order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public class TurnActionSequenceStep : ITurnActionStep
    {
        private readonly ITurnActionStep[] _steps;
        private readonly int _hash;

        public TurnActionSequenceStep(params ITurnActionStep[] steps)
        {
            if (steps == null)
            {
                throw new System.ArgumentNullException("steps");
            }
            // The array is kept as given, not copied, and _hash is computed from it once, so the
            // array must not be changed after construction. A null element makes the XOR fold
            // throw.
            this._steps = steps;
            this._hash = this._steps.Aggregate(0, (a, s) => a ^ s.GetHashCode());
        }

        public IEnumerable<ITurnActionStep> Steps { get { return _steps; } }

        public IEnumerator Execute(IBattleSimulation simulation)
        {
            int n = this._steps.Length;
            for (int i = 0; i < n; ++i)
            {
                var execution = this._steps[i].Execute(simulation);
                while (execution.MoveNext())
                {
                    // Values the inner step yields are dropped; only the pacing is kept.
                    yield return null;
                }
            }
        }

        public override int GetHashCode()
        {
            return this._hash;
        }

        public override bool Equals(object other)
        {
            var typed = other as TurnActionSequenceStep;
            if (typed == null)
            {
                return false;
            }
            return Equals(typed);
        }

        public bool Equals(TurnActionSequenceStep other)
        {
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Cheap checks come first: the same array, then a hash mismatch, before the
            // element-wise comparison. Because XOR ignores order, the same steps in a different
            // order share a hash but fail SequenceEqual.
            if (this._steps == other._steps)
            {
                return true;
            }
            if (this._hash != other._hash)
            {
                return false;
            }
            return this._steps.SequenceEqual(other._steps);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("Sequence:");
            for (int i = 0; i < this._steps.Length; ++i)
            {
                builder.AppendFormat("  [{0}] {1}", i, this._steps[i]);
                if (i < this._steps.Length - 1)
                {
                    builder.AppendLine();
                }
            }
            return builder.ToString();
        }
    }
}
