/*
 * Holds a banner's image, title and content. Each property setter stores its value and immediately
 * raises the model event, so setting all three fires three updates. IsEmpty always returns false,
 * so the model counts as filled even before any value is set.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeBannerModel : MonoEventModel<HomeBannerModel>
    {
        private Image _bannerImage;
        private string _bannerTitle;
        private string _bannerContent;

        // ====================================================================
        // inherit

        #region IEventModel implementation

        public override bool IsEmpty
        {
            get { return false; }
        }

        #endregion IEventModel implementation

        public Image BannerImage {
            get {
                return _bannerImage;
            }

            set {
                _bannerImage = value;
                RaiseEvent(this);
            }
        }

        public string BannerTitle {
            get {
                return _bannerTitle;
            }

            set {
                _bannerTitle = value;
                RaiseEvent(this);
            }
        }

        public string BannerContent {
            get {
                return _bannerContent;
            }

            set {
                _bannerContent = value;
                RaiseEvent(this);
            }
        }
    }
}
