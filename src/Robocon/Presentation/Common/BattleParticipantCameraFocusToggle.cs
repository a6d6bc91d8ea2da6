/*
 * A button that makes its participant the battle scene's camera focus, or clears that focus, and
 * keeps a selectable section in step with the scene's focus. CheckModel finds the parent
 * BattleSceneModel before any other check. OnAllChecked hooks the death and focus events, and
 * ToggleFocus writes the chosen focus back to the scene.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantCameraFocusToggle : BaseBattleParticipantView<Button>
    { 
        [SerializeField]
        private SectionModel _section;

        private BattleSceneModel _battleSceneModel;
        private IBattleParticipant _subscribedParticipant;
        protected override bool CheckModel(BattleParticipantModel model)
        {
            _battleSceneModel = GetComponentInParent<BattleSceneModel>();
            if(_battleSceneModel == null)
            {
                Debug.LogError("BattleSceneModel not found in hierarchy!");
                return false;
            }
            return base.CheckModel(model);
        }

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            if(_subscribedParticipant != null)
            {
                // Model.Died adds the handler to Participant.Died, so removing it from the stored
                // participant undoes the earlier subscription.
                _subscribedParticipant.Died -= HandleDied;
            }
            Model.Died += HandleDied;
            _subscribedParticipant = Model.Participant;
            // Removing the handler before adding it keeps a single focus handler, however many
            // times the view is checked.
            _battleSceneModel.FocusChanged -= HandleFocusChanged;
            _battleSceneModel.FocusChanged += HandleFocusChanged;
            HandleFocusChanged(_battleSceneModel.Focus);
        }

        private void HandleDied()
        {
            // Once the participant dies, its button can no longer be pressed.
            _uiComponent.interactable = false;
        }

        private void HandleFocusChanged(IBattleParticipant focus)
        {
            if(Model.Participant != focus)
            {
                _section.Selected = false;
            }
            else
            {
                _section.Selected = true;
            }
        }

        public void ToggleFocus()
        {
            // The section is flipped first, and its new state decides whether focus goes to this
            // participant or to null.
            _section.ToggleSelect();
            if(_section.Selected)
            {
                _battleSceneModel.Focus = Model.Participant;
            }
            else
            {
                _battleSceneModel.Focus = null;
            }
        }
    }
}
