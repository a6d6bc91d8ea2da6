/*
 * Turns a boolean condition over one or two event models into active states of GameObjects and
 * interactable states of Selectables, with separate lists for the true and false outcomes.
 * Subclasses supply IsConditionMet; the base classes call it on each model update and hand the
 * result to EnableInteractiveHelper. In the two-model form, an update to either model is combined
 * with the last stored value of the other.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Common;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class EnableInteractiveController<T, T2> : MonoEventController<T, T2>
        where T : MonoEventModel<T>
        where T2 : MonoEventModel<T2>
    {
        [SerializeField] GameObject[] _enableOnTrue;
        [SerializeField] GameObject[] _enableOnFalse;
        [SerializeField] UnityEngine.UI.Selectable[] _interactableOnTrue;
        [SerializeField] UnityEngine.UI.Selectable[] _interactableOnFalse;

        [SerializeField]
        [Tooltip("When checked, will only update the GOs' enabled/interactive states if the models are valid. Useful for GOs that are being controlled by more than one script")]
        private bool _doNotExecuteForEmptyModel;

        protected abstract bool IsConditionMet(T model, T2 model2);

        protected EnableInteractiveController() { }


        protected override void OnModelUpdate(T model)
        {
            // Pairs the updated first model with the controller's stored second model, and the
            // reverse below, so both updates share one path.
            OnModelsUpdate(model, _model2);
        }

        protected override void OnModelUpdate(T2 model2)
        {
            OnModelsUpdate(_model, model2);
        }

        protected void OnModelsUpdate(T model, T2 model2)
        {
            if(_doNotExecuteForEmptyModel)
            {
                // With the flag set, nothing changes until both models are present and non-empty,
                // leaving the objects as another script left them.
                if(model == null || model.IsEmpty || model2 == null || model2.IsEmpty)
                {
                    return;
                }
            }
            
            // With the flag clear, IsConditionMet is called even for null or empty models and has
            // to handle them.
            var isConditionMet = IsConditionMet(model, model2);

            EnableInteractiveHelper.SetObjectsActiveStatus(isConditionMet, _enableOnTrue, _enableOnFalse);
            EnableInteractiveHelper.SetObjectsInteractiveStatus(isConditionMet, _interactableOnTrue, _interactableOnFalse);
        }

    }



    public abstract class EnableInteractiveController<T> : MonoEventController<T> where T : MonoEventModel<T>
    {
        [SerializeField] GameObject[] _enableOnTrue;
        [SerializeField] GameObject[] _enableOnFalse;
        [SerializeField] UnityEngine.UI.Selectable[] _interactableOnTrue;
        [SerializeField] UnityEngine.UI.Selectable[] _interactableOnFalse;

        [SerializeField]
        [Tooltip("When checked, will only update the GOs' enabled/interactive states if the model is valid. Useful for GOs that are being controlled by more than one script")]
        private bool _doNotExecuteForEmptyModel;

        protected abstract bool IsConditionMet(T model);

        protected EnableInteractiveController() { }


        protected override void OnModelUpdate(T model)
        {
            if(_doNotExecuteForEmptyModel)
            {
                // Same guard for the single model: a null or empty model leaves every listed
                // object untouched.
                if(model == null || model.IsEmpty)
                {
                    return;
                }
            }

            var isConditionMet = IsConditionMet(model);

            EnableInteractiveHelper.SetObjectsActiveStatus(isConditionMet, _enableOnTrue, _enableOnFalse);
            EnableInteractiveHelper.SetObjectsInteractiveStatus(isConditionMet, _interactableOnTrue, _interactableOnFalse);
        }

    }

}
