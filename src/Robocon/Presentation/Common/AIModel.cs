/*
 * Holds one AI chip and the player's standing with it (owned count, crafting slot, finish time,
 * button state) and raises its event on every set. SetModel(AIChip) fills only the chip and resets
 * the player fields, while the overload taking a Gamer reads the owned count from the gamer's Ais
 * map, keyed by the chip id as a string. Refresh and UpdateModel re-run that overload with the
 * stored chip and slot. IsCraftable, HaveMaterials and CanCraft compare the chip's source
 * requirements with the current Gamer fetched from the model manager.
 */
using BridaFen.Common;
using UnityEngine;
using ThriftMasterData;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AIModel : MonoEventModel<AIModel>
    {
        private AIButtonState _currentState;
        private int _userCount;
        private long _currentETA;
        private AIChip _ai;
        private AIStats _aiStat;
        /// <summary>
        /// Set when SetModel receives null; the other fields keep their earlier values, so a null
        /// set does not clear the chip.
        /// </summary>
        private bool _isNull;
        private GamerAICraft _craftingSlot;

        public override bool IsEmpty
        {
            get
            {
                // True only before anything was set: a null set makes _isNull true, and a chip set
                // makes _ai non-null, and neither resets back.
                return (_isNull == false && _ai == null && _aiStat == null);
            }
        }

        /// <summary>
        /// Chip-only variant: owned count, ETA and crafting slot go to zero or null without reading
        /// any Gamer.
        /// </summary>
        public void SetModel(AIChip ai)
        {
            if (ai == null)
            {
                _isNull = true;
                RaiseEvent(this);
                return;
            }

            _isNull = false;
            _ai = ai;
            _aiStat = new AIStats(_ai);

            _currentState = AIButtonState.Enabled;
            _userCount = 0;
            _currentETA = 0;
            _craftingSlot = null;

            RaiseEvent(this);
        }

        public void Refresh()
        {
            // If no chip was ever set, _ai is null and the overload below takes its null branch.
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            UpdateModel(gamer);
        }

        public void UpdateModel(Gamer gamer)
        {
            // Reuses the last crafting slot, so a finished craft keeps Building state until the
            // model is set again.
            SetModel(_ai, gamer, _craftingSlot);
        }

        public void SetModel(AIChip ai, Gamer gamer, GamerAICraft aiCraft = null)
        {
            if (ai == null)
            {
                _isNull = true;
                RaiseEvent(this);
                return;
            }

            _isNull = false;
            _ai = ai;
            _aiStat = new AIStats(_ai);

            // Any non-null craft switches the button to Building, whether or not that craft has
            // finished.
            if (aiCraft == null)
            {
                _currentState = AIButtonState.Enabled;
            }
            else
            {
                _currentState = AIButtonState.Building;
            }

            // Owned counts are keyed by the chip id's string form; a missing key counts as zero
            // owned.
            var aiString = _ai.Id.ToString();
            if (gamer.Ais.ContainsKey(aiString))
            {
                _userCount = gamer.Ais[aiString];
            }
            else
            {
                _userCount = 0;
            }

            if (aiCraft != null)
            {
                _craftingSlot = aiCraft;
                _currentETA = aiCraft.FinishAt;
            }
            else
            {
                _craftingSlot = null;
                _currentETA = 0;
            }

            RaiseEvent(this);
        }

        public bool IsCraftable()
        {
            var result = false;
            // True if the chip names a positive source chip id or lists any source modules; e.g.
            // SourceAiChip 0 with two modules still returns true.
            if (_ai.SourceAiChip > 0)
            {
                result = true;
            }
            if (_ai.SourceAiChipModules.Count > 0)
            {
                result = true;
            }
            return result;
        }

        public bool HaveMaterials()
        {
            if (AIMasterModel == null)
            {
                return false;
            }

            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // A source chip id of 0 means no source chip is needed; otherwise at least one must be
            // owned.
            if (AIMasterModel.SourceAiChip != 0)
            {
                int sourceCount = 0;
                var source = AIMasterModel.SourceAiChip.ToString();
                if (gamer.Ais.ContainsKey(source))
                {
                    sourceCount = gamer.Ais[source];
                }
                if (sourceCount <= 0)
                {
                    return false;
                }
            }

            // SourceAiChipModules and AiChipModuleAmounts are read as parallel lists: module i
            // needs at least AiChipModuleAmounts[i] owned, so an amount of 3 with 2 owned returns
            // false.
            for (int i = 0; i < AIMasterModel.SourceAiChipModules.Count; i++)
            {
                var s = AIMasterModel.SourceAiChipModules[i].ToString();
                int sourceCount = 0;
                if (gamer.AiChipModules.ContainsKey(s))
                {
                    sourceCount = gamer.AiChipModules[s];
                }
                if (sourceCount < AIMasterModel.AiChipModuleAmounts[i])
                {
                    return false;
                }
            }

            // Check aichip count limit
            int maxAiChipCount = KeyValue.GetIntValue("max_ai_chip", 0);
            // UserCount comes from the last SetModel call, not from the Gamer fetched above; a
            // missing max_ai_chip key gives a limit of 0, which any count of zero or more fails.
            return (UserCount < maxAiChipCount);
        }

        public bool CanCraft()
        {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // HaveMaterials runs first and short-circuits, so the craft-slot check is only reached
            // when materials are present.
            return HaveMaterials() && gamer.HasAiCraftSlots();
        }

        public AIChip AIMasterModel
        {
            get
            {
                return _ai;
            }
        }

        public AIStats AIStatsModel
        {
            get
            {
                return _aiStat;
            }
        }

        public AIButtonState CurrentState
        {
            get
            {
                return _currentState;
            }
        }

        public bool AIIsNull
        {
            get
            {
                return _isNull;
            }
        }

        public int UserCount
        {
            get
            {
                return _userCount;
            }
        }

        public long BuildingETA
        {
            get
            {
                return _currentETA;
            }
        }

        public GamerAICraft CraftingData
        {
            get
            {
                return _craftingSlot;
            }
        }
    };
}
