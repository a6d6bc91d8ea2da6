/*
 * Shows the healed amount from the model as text with a leading plus sign.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    public class HealTextVFX : AnimationTextVFX
    {
        protected override void SetupPrimitive()
        {
            var total = Model;
            text = string.Format("+{0:n0}", total.ToString());
        }
    }
}
