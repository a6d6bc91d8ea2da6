using System;
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// How a list is sorted: a primary key and a secondary key that breaks ties, each ascending or
    /// descending. Choosing a new primary key moves the former one to second place.
    /// </summary>
    public abstract class SortModel<T> : MonoEventModel<SortModel<T>>
        where T : struct, IConvertible
    {
        [SerializeField]
        private T _primarySortType;

        [SerializeField]
        private bool _primaryIsAscending;

        [SerializeField]
        private T _secondarySortType;

        [SerializeField]
        private bool _secondaryIsAscending;

        /// <summary>
        /// A sort always has keys, so the model is never empty.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                return false;
            }
        }

        public T PrimarySortType
        {
            get
            {
                return _primarySortType;
            }
        }

        public bool PrimaryIsAscending
        {
            get
            {
                return _primaryIsAscending;
            }
        }

        public T SecondarySortType
        {
            get
            {
                return _secondarySortType;
            }
        }

        public bool SecondaryIsAscending
        {
            get
            {
                return _secondaryIsAscending;
            }
        }

        /// <summary>
        /// Sorts by sortType first. The former primary key becomes the secondary one, unless it is
        /// the same key; choosing the current primary key again turns its direction around.
        /// </summary>
        public void SelectSortType(T sortType)
        {
            if (_primarySortType.Equals(sortType))
            {
                _primaryIsAscending = !_primaryIsAscending;
                RaiseEvent(this);
                return;
            }

            _secondarySortType = _primarySortType;
            _secondaryIsAscending = _primaryIsAscending;
            _primarySortType = sortType;
            RaiseEvent(this);
        }

        /// <summary>
        /// Sets every key and direction at once (from a saved setting).
        /// </summary>
        public void SetModel(T primarySortType, bool primaryIsAscending, T secondarySortType, bool secondaryIsAscending)
        {
            _primarySortType = primarySortType;
            _primaryIsAscending = primaryIsAscending;
            _secondarySortType = secondarySortType;
            _secondaryIsAscending = secondaryIsAscending;
            RaiseEvent(this);
        }

        public void SetPrimaryIsAscending(bool isAscending)
        {
            _primaryIsAscending = isAscending;
            RaiseEvent(this);
        }

        public void TogglePrimaryDirection()
        {
            SetPrimaryIsAscending(!_primaryIsAscending);
        }
    }
}
