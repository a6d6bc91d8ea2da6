/*
 * Fills a slider with build progress: full when the gamer can unlock the pilot, otherwise owned
 * required modules over BuildModuleCount.
 */
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotBuildProgressView : BasePilotView<Slider>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            if (model.Pilot.CanGamerUnlock)
            {
                _uiComponent.value = 1;
                _uiComponent.maxValue = 1;
            }
            else
            {
                var module = model.Pilot.RequiredModule;
                // A missing required module counts as zero owned; 3 owned of 10 gives a 30% bar.
                _uiComponent.value = module == null ? 0 : module.UserCount;
                _uiComponent.maxValue = model.Pilot.BuildModuleCount;
            }
        }
    }
}
