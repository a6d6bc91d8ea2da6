using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Switches its objects by whether the model holds data: the "true" objects while it does, the
    /// "false" ones while it is missing or empty.
    /// </summary>
    public abstract class BaseModelIsValidController<M> : EnableInteractiveController<M>
        where M : MonoEventModel<M>
    {
        protected override bool IsConditionMet(M model)
        {
            return model != null && !model.IsEmpty;
        }
    }
}
