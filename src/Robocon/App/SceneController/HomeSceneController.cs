/*
 * Runs the home screen. Initialize and Deinitialize show and hide the carousel, canvas and 3D
 * content. A menu animator plays open and close clips with menuOpen tracking its state, and a chat
 * panel opens by sliding content sideways and closes by sliding it back. Global and guild chat
 * sections are toggled, and claimed gifts are shown in a reveal popup. Awake enables the Android
 * button controller and makes the scene persistent before the base Awake.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.GiftResultPopup;
using UnityEngine;
using UnityEngine.UI;
using Robocon = BridaFen;

namespace BridaFen.Robocon.App.SceneController
{
    public class HomeSceneController : SceneWithHudController
    {
        [SerializeField] private GameObject menuPannel;
        [SerializeField] GameObject pivotPoint;
        [SerializeField] Canvas canvas;
        [SerializeField] private GameObject _3dContent;
        [SerializeField] private GameObject _carousel;
        [SerializeField] GameObject imageDecorator;
        [SerializeField] SectionModel _guildSection;
        [SerializeField] SectionModel _globalSection;
        [SerializeField] private float chatPanelSize = 500f;

        /// <summary>
        /// Tracks whether the chat panel is open, so each close reverses exactly one open
        /// translation and rotation.
        /// </summary>
        bool chatOpen;
        Animator menuAnimation;
        bool menuOpen = false;

        public override void Initialize()
        {
            base.Initialize();

            _carousel.SetActive(true);
            canvas.enabled = true;
            _3dContent.SetActive(true);
            audioManager.PushState(AudioStateType.Frontend, false);
        }

        public override void Deinitialize()
        {
            canvas.enabled = false;
            base.Deinitialize();
            _3dContent.SetActive(false);
            _carousel.SetActive(false);
        }

        protected override void Awake()
        {
            SingletonUnit<AndroidButtonController>.instance.SetEnabled(true);
            SetPersistent(true);
            base.Awake();
            // The menu panel must carry an Animator, since every menu method plays clips on it.
            menuAnimation = menuPannel.GetComponent<Animator>();                                    

        }

        /// <summary>
        /// Only opens the menu; it does nothing when the menu is already open.
        /// </summary>
        public void ExpandMenu()
        {
            if (!menuOpen)
            {
                menuAnimation.Play("MenuOpenAnimation");
                menuOpen = true;
            }
        }

        public void OnMenuPressed()
        {
            if (!menuOpen)
            {
                menuAnimation.Play("MenuOpenAnimation");
                menuOpen = true;
            }
            else
            {
                menuAnimation.Play("MenuCloseAnimation");
                // Closing the menu from its button also clears any open popups, while
                // HideOtherPannels closes it without doing so.
                SingletonUnit<PopupSystemController>.instance.Clear();
                menuOpen = false;
            }
        }

        public void HideOtherPannels()
        {
            if (menuOpen)
            {
                menuAnimation.Play("MenuCloseAnimation");
                menuOpen = false;
            }
        }

        public void OnChatButton()
        {
            audioManager.OnCommonButtonTap();
            HideOtherPannels();
            if (!chatOpen)
            {
                chatOpen = true;

                // The pivot moves by the panel size times the canvas scale factor, while the menus
                // move by the raw size. For example, a size of 500 with scaleFactor 2 moves the
                // pivot 1000 units and offsets the menus by 500. The 180-degree rotation flips the
                // decorator, and the close path turns it back.
                pivotPoint.transform.Translate(new Vector3(chatPanelSize * canvas.scaleFactor, 0, 0));
                topMenu.Translate(new Vector3(chatPanelSize, 0, 0));
                botMenu.Translate(new Vector3(chatPanelSize, 0, 0));
                imageDecorator.transform.Rotate(new Vector3(0, 0, 180));
            }
            else
            {
                chatOpen = false;

                // The same scaled distance is undone, so the scale factor must not change while
                // the chat is open.
                pivotPoint.transform.Translate(new Vector3(-chatPanelSize * canvas.scaleFactor, 0, 0));
                // Translate sets the menus' offset, so a zero vector puts them back in place.
                topMenu.Translate(Vector3.zero);
                botMenu.Translate(Vector3.zero);
                imageDecorator.transform.Rotate(new Vector3(0, 0, -180));
            }
        }

        public void OnGlobalChatPressed()
        {
            audioManager.OnCommonButtonTap();
            // Exactly one chat section is selected at a time.
            _globalSection.Selected = true;
            _guildSection.Selected = false;
        }

        public void OnGuildChatPressed()
        {
            audioManager.OnCommonButtonTap();
            _globalSection.Selected = false;
            _guildSection.Selected = true;

        }

        public void OnClaimAllGifts()
        {
            // GiftCutinShow receives the claim response. The second argument is passed as null.
            Singleton<GiftService>.instance.ClaimAllGift(GiftCutinShow, null);
        }
 

        public void GiftCutinShow(GiftClaimResponse response)
        {
            // A null response shows nothing.
            if (response == null)
            {
                return;
            }

            var requestData = new GiftResultRequestData();

            requestData.Gifts = response.GiftClaimedResults;

            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<GiftResultRequestData>("Popups/GiftRevealCutIn", requestData)
            );

        }

        public override void HandleBackButton(out bool handled)
        {
            // Leaves the press unhandled, so this scene consumes no back presses.
            handled = false;
	    }

		void _onQuit() {
			Application.Quit ();
		}

    }
}
