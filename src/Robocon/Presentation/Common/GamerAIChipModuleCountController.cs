/*
 * Holds three views driven by GamerModel. The two count controllers listen to both the gamer and
 * an item model and recompute on either update. Each looks up the item's id, as a string, in the
 * gamer's owned-count map and writes that value, or 0 when absent, to a GamerObjectCountModel. Any
 * missing model, gamer, item or count model skips the update. GamerCraftSlotsView formats the free
 * and total AI craft slots and colors the text by whether any slot is free.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerAIChipModuleCountController : MonoEventController<GamerModel, AIChipModuleModel>
    {
        [SerializeField] private GamerObjectCountModel _countModel;

        /// <summary>
        /// Either model may update first; the count is written only once both are bound, on
        /// whichever update comes next.
        /// </summary>
        protected override void OnModelUpdate(AIChipModuleModel model)
        {
            UpdateCount();
        }

        protected override void OnModelUpdate(GamerModel model)
        {
            UpdateCount();
        }

        private void UpdateCount()
        {
            if (_model == null)
            {
                return;
            }

            var gamer = _model.Gamer;
            if (gamer == null)
            {
                return;
            }

            if (_model2 == null)
            {
                return;
            }

            var aiChipModule = _model2.AIChipModule;
            if (aiChipModule == null)
            {
                return;
            }

            if (_countModel == null)
            {
                return;
            }
            
            var modules = gamer.AiChipModules;
            // Module counts are keyed by the id's string form; e.g. id 12 reads key "12".
            var key = aiChipModule.Id.ToString();
            if (modules.ContainsKey(key))
            {
                _countModel.SetCount(modules[key]);
            }
            else
            {
                // Writes 0 instead of keeping the old count, so switching to an unowned module
                // clears the display.
                _countModel.SetCount(0);
            }
        }
    };

    public class GamerAICountController : MonoEventController<GamerModel, AIModel>
    {
        [SerializeField] private GamerObjectCountModel _countModel;
        
        protected override void OnModelUpdate(AIModel model)
        {
            UpdateCount();
        }

        protected override void OnModelUpdate(GamerModel model)
        {
            UpdateCount();
        }

        private void UpdateCount()
        {
            if (_model == null)
            {
                return;
            }

            var gamer = _model.Gamer;
            if (gamer == null)
            {
                return;
            }

            if (_model2 == null)
            {
                return;
            }

            // AIMasterModel keeps its last chip after a null SetModel, so the count can still
            // reflect that earlier chip.
            var aiChip = _model2.AIMasterModel;
            if (aiChip == null)
            {
                return;
            }

            if (_countModel == null)
            {
                return;
            }

            var ais = gamer.Ais;
            var key = aiChip.Id.ToString();
            if (ais.ContainsKey(key))
            {
                _countModel.SetCount(ais[key]);
            }
            else
            {
                _countModel.SetCount(0);        
            }
        }
    };
    
    public class GamerCraftSlotsView : BaseGamerView<Text>
    {
        [SerializeField] private string _format;
        [SerializeField] private Color _ok;
        [SerializeField] private Color _notOk;

        protected override void OnAllChecked(GamerModel model)
        {
            // Placeholder 0 receives the free slots and 1 the total; e.g. 3 slots with 1 in
            // progress gives 2 and 3.
            _uiComponent.text = string.Format(_format, 
                model.Gamer.AiCraftSlots - model.Gamer.AiCraftInProgress, 
                model.Gamer.AiCraftSlots);
            // Uses >= so that more in-progress crafts than slots also shows _notOk.
            if (model.Gamer.AiCraftInProgress >= model.Gamer.AiCraftSlots)
            {
                _uiComponent.color = _notOk;
            }
            else
            {
                _uiComponent.color = _ok;
            }
        }
    };
}
