/*
 * Lays out a crafting recipe across four material slots. The source AI chip goes in slot 1, and up
 * to three chip modules go into slots 3, 4 and 2, in that order. Each slot shows its required
 * amount as "/n". Every slot is re-enabled first and then hidden when its input is absent, so
 * reusing the view for another recipe resets it. The action button, if assigned, is made
 * interactable from the model's CanCraft.
 */
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerAIRecipeView : BaseGamerAIView
    {
        [SerializeField]
        private GameObject _material1;
        [SerializeField]
        private GameObject _material2;
        [SerializeField]
        private GameObject _material3;
        [SerializeField]
        private GameObject _material4;

        [SerializeField]
        private Text _materialNeeded1;
        [SerializeField]
        private Text _materialNeeded2;
        [SerializeField]
        private Text _materialNeeded3;
        [SerializeField]
        private Text _materialNeeded4;

        [SerializeField]
        private Button _actionButton;

        protected override void OnAllChecked(AIModel model)
        {
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();

            int sourceAiChip = model.AIMasterModel.SourceAiChip;
            // SourceAiChipModules and AiChipModuleAmounts are read at the same index, so entry i
            // of the amounts belongs to entry i of the modules.
            List<int> sourceAiChipModules = model.AIMasterModel.SourceAiChipModules;
            List<int> aiChipModuleAmounts = model.AIMasterModel.AiChipModuleAmounts;

            // Slots take modules in the order 3, 4, 2. With three modules, slot 3 gets entry 0,
            // slot 4 entry 1 and slot 2 entry 2. With two, slot 4 gets 0 and slot 2 gets 1. With
            // one, only slot 2 gets entry 0. Entries past the third are not shown.
            int index = 0;

            _material1.SetActive(true);
            _material2.SetActive(true);
            _material3.SetActive(true);
            _material4.SetActive(true);

            // Chip id 0 means no source chip. Otherwise exactly one chip is needed, hence the
            // fixed "/1".
            if (sourceAiChip != 0)
            {
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                _materialNeeded1.text = "/1";
                AIModel aiChipModel = _material1.GetComponent<AIModel>();
                aiChipModel.SetModel(masterData.AIChip[sourceAiChip], gamer, null);
            }
            else
            {
                _material1.SetActive(false);
            }

            // Slot 3 is used only for the first of three modules; with fewer it is hidden and the
            // index is not advanced.
            if (sourceAiChipModules.Count < 3)
            {
                _material3.SetActive(false);
            }
            else
            {
                AIChipModuleModel aiChipModuleModel = _material3.GetComponent<AIChipModuleModel>();
                aiChipModuleModel.SetModel(masterData.AIChipModule[sourceAiChipModules[index]]);
                _materialNeeded3.text = string.Format("/{0}", aiChipModuleAmounts[index]);
                index++;
            }

            if (sourceAiChipModules.Count < 2)
            {
                _material4.SetActive(false);
            }
            else
            {
                AIChipModuleModel aiChipModuleModel = _material4.GetComponent<AIChipModuleModel>();
                aiChipModuleModel.SetModel(masterData.AIChipModule[sourceAiChipModules[index]]);
                _materialNeeded4.text = string.Format("/{0}", aiChipModuleAmounts[index]);
                index++;
            }

            // Slot 2 is always filled from the current index, so the module list must hold at
            // least one entry.
            AIChipModuleModel aiChipModuleModelLast = _material2.GetComponent<AIChipModuleModel>();
            aiChipModuleModelLast.SetModel(masterData.AIChipModule[sourceAiChipModules[index]]);
            _materialNeeded2.text = string.Format("/{0}", aiChipModuleAmounts[index]);
            index++;

            if (_actionButton != null)
            {
                _actionButton.interactable = model.CanCraft();
            }
        }
    }
}
