/*
 * Builds one prefab instance per sample chip when the component starts: Awake caches MasterData,
 * Start walks the subclass's enumerator, and each instance gets its AIModel set to the chip. When
 * the subclass reports the chip's filter as registered, the instance's SectionModel is marked
 * Selected with MuteUnityEvents set to true around the assignment.
 */
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Presentation.Scripts.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseAIFilterListController : MonoBehaviour
    {
        [SerializeField] private PrefabInstantiator _instantiator;

        protected MasterData _master;

        protected abstract IEnumerator<AIChip> GetFilterList();
        protected abstract bool ContainsFilter(AIChip chip);

        private void Awake()
        {
            // Awake runs before Start, so _master is set by the time ContainsFilter is called
            // during Start.
            _master = SuperNovaModelManager.Instance.Get<MasterData>();
        }

        public void Start()
        {
            var filterList = GetFilterList();
            if (filterList == null)
            {
                return;
            }
            // Entries are created in enumeration order; an empty sample list creates nothing.
            while (filterList.MoveNext())
            {
                InstantiateClass(filterList.Current);
            }
        }

        private void InstantiateClass(AIChip chip)
        {
            if (_instantiator == null)
            {
                return;
            }
            
            var instance = _instantiator.InstantiateResource();
            if (instance == null)
            {
                return;
            }

            var model = instance.FindComponentBottom<AIModel>(true);
            if (model != null)
            {
                // Uses the chip-only SetModel, so each entry's owned count and craft state stay at
                // zero or null.
                model.SetModel(chip);
            }

            // Without MasterData the selection step is skipped, because the subclasses'
            // ContainsFilter reads _master.
            if (_master != null)
            {
                var section = instance.FindComponentBottom<SectionModel>(true);
                if (section != null && ContainsFilter(chip))
                {
                    section.MuteUnityEvents = true;
                    section.Selected = true;
                    section.MuteUnityEvents = false;
                }
            }
        }
    };
}
