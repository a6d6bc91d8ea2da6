using System.Collections.Generic;
using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// The manufacturers a robot list is filtered by. No choice (empty) means no filter: every entry passes.
    /// </summary>
    public class ManufacturerFilterModel : MonoEventModel<ManufacturerFilterModel>
    {
        private readonly HashSet<Manufacturer> _manufacturers = new HashSet<Manufacturer>();

        public override bool IsEmpty
        {
            get
            {
                return _manufacturers.Count == 0;
            }
        }

        public ICollection<Manufacturer> Manufacturers
        {
            get
            {
                return _manufacturers;
            }
        }

        /// <summary>
        /// Replaces the choice; null or nothing clears it. Listeners are told either way.
        /// </summary>
        public void SetModel(IEnumerable<Manufacturer> manufacturers)
        {
            _manufacturers.Clear();
            if (manufacturers != null)
            {
                foreach (Manufacturer value in manufacturers)
                {
                    if (value != null)
                    {
                        _manufacturers.Add(value);
                    }
                }
            }
            RaiseEvent(this);
        }

        public void Add(Manufacturer value)
        {
            if (value != null && _manufacturers.Add(value))
            {
                RaiseEvent(this);
            }
        }

        public void Remove(Manufacturer value)
        {
            if (value != null && _manufacturers.Remove(value))
            {
                RaiseEvent(this);
            }
        }

        /// <summary>
        /// For a toggle of the filter panel.
        /// </summary>
        public void Set(Manufacturer value, bool chosen)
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
            if (_manufacturers.Count == 0)
            {
                return;
            }
            _manufacturers.Clear();
            RaiseEvent(this);
        }
    }
}
