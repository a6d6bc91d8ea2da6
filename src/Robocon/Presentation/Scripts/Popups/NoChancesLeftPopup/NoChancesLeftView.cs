/*
 * Shows whether the player can still buy another reset for a cost pattern. The gamer's current
 * count of completed resets for the pattern is compared with the gamer's MaxStageClear. At or
 * above that limit, the button, cost and chances are hidden and the no-reset text is shown.
 * Otherwise the cost is formatted, and the button label depends on whether the gamer can afford
 * the cost.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.Popups.NoChancesLeftPopup
{
    public class NoChancesLeftView : BaseCostPatternView
    { 
        [SerializeField]
        private GameObject _button;
        
        [SerializeField]
        private GameObject _cost;
        
        [SerializeField]
        private GameObject _chances;
        
        [SerializeField]
        private Text _text;
        
        [SerializeField]
        private Text _buttonText;
                
        [SerializeField]
        private Text _chancesText;
        
        [SerializeField]
        private Text _costText;

        [SerializeField]
        private string _affordableFormat;
        
        [SerializeField]
        private string _storeFormat;

        [SerializeField]
        private string _noResetText;

        [SerializeField]
        private string _costFormat;
		
        protected override void OnAllChecked(CostPatternModel costPatten)
        {
            var cost = costPatten.Cost;
            var patternId = cost.PatternId;
            var gamer = SuperNovaModelManager.Instance.Get<Domain.Model.Gamer>(); 
            var completedResetCount = gamer.GetCurrentCostCount(patternId);
            var maxResetCount = gamer.MaxStageClear;
            // For example, a count of 3 against a limit of 3 takes the no-reset branch, while a
            // count of 2 shows the button.
            if (completedResetCount >= maxResetCount)
            {
                _button.SetActive(false);
                // string.Format is given no arguments here, so _noResetText must not contain
                // placeholders such as {0}.
                _text.text = string.Format(_noResetText);
                _cost.SetActive(false);
                _chances.SetActive(false);

            }
            else
            {
                _button.SetActive(true);
                // _costFormat receives cost.Cost as {0}, so a format of "x{0}" with a cost of 50
                // gives "x50".
                _costText.text = string.Format(_costFormat, cost.Cost);
                if (gamer.IsAffordable(cost))
                {
                    _buttonText.text = _affordableFormat;
                }
                else
                {
                    _buttonText.text = _storeFormat;
                }
            }
        }
    }
}
