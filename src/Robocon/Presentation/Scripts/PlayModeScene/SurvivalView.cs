/*
 * Two views for a survival region. SurvivalLevelView prints the region's minimum player level once
 * a region is set. SurvivalView combines the region with the gamer model and locks the entry while
 * the gamer's level is below that minimum.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
    using BridaFen.Robocon.Presentation.Common;

    public class SurvivalLevelView : SingleEventView<Text, SurvivalRegionModel>
    {
        public string Format = "UNLOCKED AT LVL {0}";
        protected override bool CheckModel (SurvivalRegionModel model)
        {
            // Adds a null-region check to the base check, so OnAllChecked can read Region without
            // guarding.
            return base.CheckModel (model) && model.Region != null;
        }

        protected override void OnAllChecked (SurvivalRegionModel model)
        {
            _uiComponent.text = string.Format(Format, model.Region.MinPlayerLevel);
        }
    }

    public class SurvivalView : GamerDualView< SurvivalRegionModel >
    {
        [SerializeField]
        GameObject _survivalPanel;
        [SerializeField]
        Transform _survivalParent;

        [SerializeField]
        GameObject _lockPanel;
        [SerializeField]
        Button _button;

        protected override void OnAllChecked (SurvivalRegionModel regionModel, GamerModel gamerModel)
        {

            var regionData = regionModel.Region;
            int minLevel = regionData.MinPlayerLevel;
            Gamer gamer = gamerModel.Gamer;
            int currLevel = gamer.CurrentLevel;
            // Example: level 7 against a minimum of 8 is locked; level 8 is not.
            bool isLocked = currLevel < minLevel;

            _lockPanel.SetActive(isLocked);
            _button.interactable = !isLocked;

            if(isLocked)
            {
              // Detaching and reattaching makes the panel the last child of _survivalParent, so in
              // a UI hierarchy it draws above its siblings.
              _survivalPanel.transform.parent = null;
              _survivalPanel.transform.parent = _survivalParent;
            }
        }
    }
}
