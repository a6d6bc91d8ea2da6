using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one news item and tells whether the player has not read it yet.
    /// </summary>
    public class NewsModel : MonoEventModel<NewsModel>
    {
        private News _news;

        public override bool IsEmpty
        {
            get
            {
                return _news == null;
            }
        }

        public News News
        {
            get
            {
                return _news;
            }
        }

        /// <summary>
        /// True while the player has not read the news; read from the player's current state.
        /// </summary>
        public bool IsNew
        {
            get
            {
                if (_news == null)
                {
                    return false;
                }
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                return gamer != null && gamer.News != null && gamer.IsNewsUnread(_news.Id);
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way (setting the same news again
        /// redraws its read state).
        /// </summary>
        public void SetModel(News news)
        {
            _news = news;
            RaiseEvent(this);
        }
    }
}
