using System;
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Shows the direction of the primary sort key: one target while ascending, the other while
    /// descending. With an option set, the targets show only while that option is the primary key.
    /// </summary>
    public abstract class SortOptionDirectionView<T> : MonoEventView<SortModel<T>>
        where T : struct, IConvertible
    {
        [SerializeField]
        private SortOptionModel<T> _option;

        [SerializeField]
        private GameObject _ascendingTarget;

        [SerializeField]
        private GameObject _descendingTarget;

        protected override void OnModelUpdate(SortModel<T> model)
        {
            if (model == null)
            {
                return;
            }

            bool isPrimary = _option == null || model.PrimarySortType.Equals(_option.SortType);
            if (_ascendingTarget != null)
            {
                _ascendingTarget.SetActive(isPrimary && model.PrimaryIsAscending);
            }
            if (_descendingTarget != null)
            {
                _descendingTarget.SetActive(isPrimary && !model.PrimaryIsAscending);
            }
        }
    }
}
