/*
 * After the daily bonus controller reports the bonus done, collects the news announcements from
 * master data and, if there is at least one, pushes a single NewsArticlePopup request carrying all
 * of them.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.GameDriver;
using BridaFen.Robocon.Presentation.Scripts.NewsPopup;
using System.Linq;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeAnnouncementView : MonoBehaviour
    {
        [SerializeField]
        private DailyBonusController _bonusController;

        private void Awake()
        {
            // Subscribes in Awake, so _bonusController must be assigned in the inspector or this
            // line throws.
            _bonusController.OnBonusDone += CheckNews;
        }

        public void CheckNews() {
            ThriftMasterData.MasterData master = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            NewsRequestData newsRequestData = new NewsRequestData();
            newsRequestData.News = master.GetNewsAnnouncements(true).ToArray();
            // An empty announcement list pushes nothing, so no blank popup appears.
            if(newsRequestData.News.Length > 0)
                SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<NewsRequestData>("Popups/NewsArticlePopup", newsRequestData));
        }
    }
}
