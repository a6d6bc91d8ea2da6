// Part of the engine stand-in: a UI image; it keeps its state, nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
    }
}
