using System;
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// One choice of a sort menu: the sort key its button stands for.
    /// </summary>
    public abstract class SortOptionModel<T> : MonoEventModel<SortOptionModel<T>>
        where T : struct, IConvertible
    {
        [SerializeField]
        private T _sortType;

        /// <summary>
        /// An option always stands for a key, so the model is never empty.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                return false;
            }
        }

        public T SortType
        {
            get
            {
                return _sortType;
            }
        }

        public void SetModel(T sortType)
        {
            _sortType = sortType;
            RaiseEvent(this);
        }
    }
}
