using System.Collections.Generic;
using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// The organizations a pilot list is filtered by. No choice (empty) means no filter: every entry passes.
    /// </summary>
    public class OrganizationFilterModel : MonoEventModel<OrganizationFilterModel>
    {
        private readonly HashSet<Organization> _organizations = new HashSet<Organization>();

        public override bool IsEmpty
        {
            get
            {
                return _organizations.Count == 0;
            }
        }

        public ICollection<Organization> Organizations
        {
            get
            {
                return _organizations;
            }
        }

        /// <summary>
        /// Replaces the choice; null or nothing clears it. Listeners are told either way.
        /// </summary>
        public void SetModel(IEnumerable<Organization> organizations)
        {
            _organizations.Clear();
            if (organizations != null)
            {
                foreach (Organization value in organizations)
                {
                    if (value != null)
                    {
                        _organizations.Add(value);
                    }
                }
            }
            RaiseEvent(this);
        }

        public void Add(Organization value)
        {
            if (value != null && _organizations.Add(value))
            {
                RaiseEvent(this);
            }
        }

        public void Remove(Organization value)
        {
            if (value != null && _organizations.Remove(value))
            {
                RaiseEvent(this);
            }
        }

        /// <summary>
        /// For a toggle of the filter panel.
        /// </summary>
        public void Set(Organization value, bool chosen)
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
            if (_organizations.Count == 0)
            {
                return;
            }
            _organizations.Clear();
            RaiseEvent(this);
        }
    }
}
