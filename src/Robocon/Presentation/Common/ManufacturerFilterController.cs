/*
 * Adds or removes the bound manufacturer's filter function on the current gamer's robot filter
 * list, and is meant to be called from UI events. Both public methods do nothing when the model,
 * its manufacturer or the gamer is missing. CheckModel and GetGamer supply these two guards.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    public class ManufacturerFilterController : MonoEventController<ManufacturerModel>
    {
        public void AddFilter()
        {
            if (!CheckModel())
            {
                return;
            }

            Gamer gamer = GetGamer();
            if (gamer == null)
            {
                return;
            }

            // The filter is registered on the gamer model, so it outlives this controller unless
            // RemoveFilter is called.
            gamer.AddRobotFilterFunction(_model.Manufacturer.Filter);
        }

        public void RemoveFilter()
        {
            if (!CheckModel())
            {
                return;
            }

            Gamer gamer = GetGamer();
            if (gamer == null)
            {
                return;
            }

            gamer.RemoveRobotFilterFunction(_model.Manufacturer.Filter);
        }

        private Gamer GetGamer()
        {
            return SuperNovaModelManager.Instance.Get<Gamer>();
        }

        /// <summary>
        /// Returns true only when a model is bound and it carries a manufacturer.
        /// </summary>
        private bool CheckModel()
        {
            if (_model == null)
            {
                return false;
            }

            if (_model.Manufacturer == null)
            {
                return false;
            }

            return true;
        }
    }
}
