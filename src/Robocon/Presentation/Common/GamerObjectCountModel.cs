/*
 * Holds a single integer count and raises its change event on every SetCount, even when the value
 * has not changed.
 */
using UnityEngine;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerObjectCountModel : MonoEventModel<GamerObjectCountModel> {
        /// <summary>
        /// Never reports empty, so before any SetCount it exposes Count as the int default of 0.
        /// </summary>
        public override bool IsEmpty {
            get {
                return false;
            }
        }
        #region Fields
        private int _count;
        #endregion
        #region Methods
        public void SetCount(int count) {
            _count = count;
            RaiseEvent(this);
        }
        #endregion
        #region Properties
        public int Count {
            get {
                return _count;
            }
        }
        #endregion
    }
}
