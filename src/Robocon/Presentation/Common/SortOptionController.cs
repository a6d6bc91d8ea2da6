using System;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// The button of a sort option: it applies the option's key to the sort model the subclass
    /// gives.
    /// </summary>
    public abstract class SortOptionController<T> : MonoEventController<SortOptionModel<T>>
        where T : struct, IConvertible
    {
        protected abstract SortModel<T> SortModel { get; }

        /// <summary>
        /// Sorts by the option's key; choosing the current key again turns its direction around.
        /// </summary>
        public void Select()
        {
            if (_model == null || SortModel == null)
            {
                return;
            }
            SortModel.SelectSortType(_model.SortType);
        }

        /// <summary>
        /// For a button that only turns the direction around.
        /// </summary>
        public void ToggleDirection()
        {
            if (SortModel == null)
            {
                return;
            }
            SortModel.TogglePrimaryDirection();
        }
    }
}
