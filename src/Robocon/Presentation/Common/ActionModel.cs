using System;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds an action to run once an operation succeeds.
    /// </summary>
    public class ActionModel : MonoEventModel<ActionModel>
    {
        private Action _action;

        public override bool IsEmpty
        {
            get
            {
                return _action == null;
            }
        }

        public Action Action
        {
            get
            {
                return _action;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Action action)
        {
            _action = action;
            RaiseEvent(this);
        }
    }
}
