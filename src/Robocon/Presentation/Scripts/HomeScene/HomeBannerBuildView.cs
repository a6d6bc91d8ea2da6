/*
 * Binds to HomeBannerModel and holds inspector references for the banner's front card, front and
 * back titles, content text and action button.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeBannerBuildView : MonoEventView<HomeBannerModel>
    {
        [SerializeField]
        Button frontCard;
        [SerializeField]
        Text titleFront;
        [SerializeField]
        Text titleBack;
        [SerializeField]
        Text content;
        [SerializeField]
        Button actionButton;

        // ====================================================================
        // inherit
        protected override void Awake()
        {
            // base.Awake runs first so the base view's setup is complete before AfterAwake
            // executes.
            base.Awake();
            AfterAwake();
        }

        protected void AfterAwake()
        {
        }

        protected override void OnModelUpdate(HomeBannerModel model)
        {
        }
    }
}
