using System.Collections.Generic;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// The robot classes (their ids) a robot list is filtered by. No choice (empty) means no filter: every entry passes.
    /// </summary>
    public class RobotClassFilterModel : MonoEventModel<RobotClassFilterModel>
    {
        private readonly HashSet<int> _robotClasses = new HashSet<int>();

        public override bool IsEmpty
        {
            get
            {
                return _robotClasses.Count == 0;
            }
        }

        public ICollection<int> RobotClasses
        {
            get
            {
                return _robotClasses;
            }
        }

        /// <summary>
        /// Replaces the choice; null or nothing clears it. Listeners are told either way.
        /// </summary>
        public void SetModel(IEnumerable<int> robotClasses)
        {
            _robotClasses.Clear();
            if (robotClasses != null)
            {
                foreach (int value in robotClasses)
                {
                    _robotClasses.Add(value);
                }
            }
            RaiseEvent(this);
        }

        public void Add(int value)
        {
            if (_robotClasses.Add(value))
            {
                RaiseEvent(this);
            }
        }

        public void Remove(int value)
        {
            if (_robotClasses.Remove(value))
            {
                RaiseEvent(this);
            }
        }

        /// <summary>
        /// For a toggle of the filter panel.
        /// </summary>
        public void Set(int value, bool chosen)
        {
            if (chosen)
            {
                Add(value);
            }
            else
            {
                Remove(value);
            }
        }

        public void Clear()
        {
            if (_robotClasses.Count == 0)
            {
                return;
            }
            _robotClasses.Clear();
            RaiseEvent(this);
        }
    }
}
