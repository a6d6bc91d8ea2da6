/*
 * Marks a news row as new or old: the ticker object is shown only for new news, and the background
 * takes the inspector colour newNews or oldNews to match.
 */
using BridaFen.Robocon.Presentation.GameDriver;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class NewNewsTickerView : Presentation.Common.BaseNewsView {
        [SerializeField]
        private GameObject _ticker;
        [SerializeField]
        private Image _bgImage;
        [SerializeField]
        private Color newNews;
        [SerializeField]
        private Color oldNews;

        protected override void OnAllChecked(Presentation.Common.NewsModel model) {            
            _ticker.SetActive(model.IsNew);
            if (model.IsNew) {
                _bgImage.color = newNews;
            } else {
                _bgImage.color = oldNews;
            }
        }
    }
}
