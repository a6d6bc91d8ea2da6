/*
 * Pages through a list of news items in one view and closes after the last. Initialize checks the
 * request and its array and falls back to a NewsModel found among the children. If any of these is
 * missing it logs an error and closes; otherwise it shows the first item.
 */
using UnityEngine;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.NewsPopup;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class NewsPopupController : BasePopupController<NewsRequestData>
    {
        [SerializeField] private NewsModel _currentModel;

        /// <summary>
        /// Is -1 before the first ShowNext, which makes the first shown index 0.
        /// </summary>
        private int _currentIndex = -1;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Debug.LogError("Expected data is null");
                Close();
                return;
            }

            if (_modelData.News == null)
            {
                Debug.LogError("Expected Array data is null");
                Close();
                return;
            }

            if (_currentModel == null)
            {
                _currentModel = this.FindComponentBottom<NewsModel>(true);
                if (_currentModel == null)
                {
                    Debug.LogError("Could not find " + typeof(NewsModel).Name);
                    Close();
                    return;
                }
            }

            ShowNext();
        }

        public void ShowNext()
        {
            this._currentIndex++;

            News[] news = _modelData.News;

            if (this._currentIndex >= news.Length)
            {
                Close();
            }
            else
            {
                this._currentModel.SetModel(news[this._currentIndex]);
                // Each item is marked read through NewsService as soon as it is shown, with no
                // callbacks passed.
                NewsService.instance.MarkRead(news[this._currentIndex].Id, null, null);
            }
        }
    }
}
