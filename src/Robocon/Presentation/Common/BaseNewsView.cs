using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a NewsModel.
    /// </summary>
    public abstract class BaseNewsView : SingleEventView<NewsModel>
    {
        /// <summary>
        /// The model must hold news, so subclasses read News without their own null tests.
        /// </summary>
        protected override bool CheckModel(NewsModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.News != null;
        }
    }
}
