/*
 * Holds the lock state for the survival entry. SetModel sets IsLocked and then raises the event,
 * so views see the new value.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
    public class SurvivalModel: MonoEventModel<SurvivalModel>
    {
        public override bool IsEmpty
        {
            get
            {
                return false;
            }
        }


        public void SetModel(bool isLocked)
        {
            this.IsLocked = isLocked;
            this.RaiseEvent(this);
        }

        /// <summary>
        /// Returns 50 whatever is assigned; the setter keeps nothing.
        /// </summary>
        public int Completion
        {
            get
            {
                return 50;
            }
            private set
            {
                // do nothing
            }
        }

        public bool IsLocked
        {
            get;
            private set;
        }
    }
}
