using System.Collections.Generic;

namespace BridaFen.Robocon.App.Tutorial
{
    /// <summary>
    /// The tutorial steps the player has finished: those the gamer model reported when the
    /// tutorial system started, plus those finished since.
    /// </summary>
    public class TutorialData
    {
        private readonly HashSet<int> _completedSteps = new HashSet<int>();

        /// <summary>
        /// A null list counts as no finished step.
        /// </summary>
        public TutorialData(IEnumerable<int> completedSteps)
        {
            if (completedSteps == null)
            {
                return;
            }

            foreach (var stepId in completedSteps)
            {
                _completedSteps.Add(stepId);
            }
        }

        public bool isComplete(int stepId)
        {
            return _completedSteps.Contains(stepId);
        }

        public void SetComplete(int stepId)
        {
            _completedSteps.Add(stepId);
        }
    }
}
