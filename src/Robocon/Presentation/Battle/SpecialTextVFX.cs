/*
 * Shows the model, which must be a string, as the text unchanged.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    public class SpecialTextVFX : AnimationTextVFX
    {
        protected override void SetupPrimitive()
        {
            text = (string)Model;
        }
    }
}
