/*
 * Backs one news row. A tap opens the NewsArticlePopup with only this row's news item. Every
 * NewsService success passes the model its own News again through SetModel. The success
 * subscription lasts from Awake until OnDestroy.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.NewsPopup;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeNewsItemController : MonoBehaviour {

        [SerializeField]
        private NewsModel _model;

        //========================================================================
        //   Inherit
        //========================================================================
        public void Awake() {
            Singleton<NewsService>.instance.SubscribePermanentOnSuccess(OnSuccess);
        }

        public void OnDestroy() {
            Singleton<NewsService>.instance.UnsubscribePermanentOnSuccess(OnSuccess);
        }

        //========================================================================
        //   Event Handler
        //========================================================================
        public void OnTap() {
            if (_model == null) {
                return;
            }
            NewsRequestData newsRequestData = new NewsRequestData();
            // The single item is wrapped in a one-element array because the popup request data
            // holds an array of news.
            newsRequestData.News = new ThriftMasterData.News[] { _model.News };
            PopupSystemController.instance.Push(new PopupRequestModel<NewsRequestData>("Popups/NewsArticlePopup", newsRequestData));
        }

        //========================================================================
        //   Functions
        //========================================================================
        private void OnSuccess() {
            // The value passed in is the one the model already holds, so the only effect is
            // rerunning SetModel's update for views bound to this model.
            _model.SetModel(_model.News);
        }
    }
}
