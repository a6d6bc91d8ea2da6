using System.Collections.Generic;
using BridaFen.Common;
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

        /// <summary>
        /// Chooses the organization of that id in the master data (a filter button's inspector value).
        /// </summary>
        public void Add(int organizationId)
        {
            Organization value = Find(organizationId);
            if (value != null && _organizations.Add(value))
            {
                RaiseEvent(this);
            }
        }

        public void Remove(int organizationId)
        {
            Organization value = Find(organizationId);
            if (value != null && _organizations.Remove(value))
            {
                RaiseEvent(this);
            }
        }

        /// <summary>
        /// For a toggle of the filter panel.
        /// </summary>
        public void Set(int organizationId, bool chosen)
        {
            if (chosen)
            {
                Add(organizationId);
            }
            else
            {
                Remove(organizationId);
            }
        }

        private static Organization Find(int organizationId)
        {
            Organization value;
            SuperNovaModelManager.Instance.Get<MasterData>().Organization.TryGetValue(organizationId, out value);
            return value;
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
