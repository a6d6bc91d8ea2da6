/*
 * Guards filter toggling for one AIModel: AddFilter and RemoveFilter return quietly unless the
 * model holds a chip and MasterData is available, then pass that MasterData to the subclass's
 * doAddFilter or doRemoveFilter. Because of these guards, subclasses use _model.AIMasterModel
 * without null checks of their own.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseAIFilterController : MonoEventController<AIModel>
    {
        public void AddFilter()
        {
            // The model check comes before the MasterData lookup, so a missing chip skips that
            // lookup entirely.
            if (!CheckModel())
            {
                return;
            }

            var master = GetMaster();
            if (master == null)
            {
                return;
            }
            
            doAddFilter(master);
        }

        public void RemoveFilter()
        {
            if (!CheckModel())
            {
                return;
            }

            var master = GetMaster();
            if (master == null)
            {
                return;
            }
            
            doRemoveFilter(master);
        }

        protected abstract void doAddFilter(MasterData master);
        protected abstract void doRemoveFilter(MasterData master);

        private MasterData GetMaster()
        {
            return SuperNovaModelManager.Instance.Get<MasterData>();
        }

        /// <summary>
        /// AIMasterModel keeps its chip after a later null SetModel, so this passes in that case;
        /// AIIsNull is not consulted.
        /// </summary>
        private bool CheckModel()
        {
            if (_model == null)
            {
                return false;
            }

            if (_model.AIMasterModel == null)
            {
                return false;
            }

            return true;
        }
    };
}
