/*
 * Footer bar that follows scene navigation: on every scene push, reload or load it reads the new
 * scene's name and sets which footer buttons are clickable and how they are coloured. The button
 * for the scene being shown is disabled and drawn in selectedColor, the play button is drawn that
 * way but left clickable in the three mode scenes, and unknown scenes hide the footer. The press
 * handlers lock their button, play the common tap sound and push the matching scene, whose push
 * event then runs SetScene again and sets the buttons afresh.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.Common.Hud {
    public class MainFooterImpl : MonoBehaviour {
        [SerializeField]
        private Button home;

        [SerializeField]
        private Button robots;

        [SerializeField]
        private Button guild;

        [SerializeField]
        private Button store;

        [SerializeField]
        private Button play;

        /// <summary>
        /// Marks the current scene's button (Disable) and the play button in mode scenes
        /// (HalfEnable).
        /// </summary>
        [SerializeField]
        Color selectedColor;

        /// <summary>
        /// Colour for buttons that lead to another scene.
        /// </summary>
        [SerializeField]
        Color unselectedColor;

        /// <summary>
        /// Root of the footer; Translate, Hide and Show move its RectTransform and SetScene toggles
        /// its active state.
        /// </summary>
        [SerializeField]
        GameObject pivotPoint;

        AudioManager audioManager;

        void Awake()
        {
            // InstanceService creates the AudioManager prefab on first access, so this works even
            // when the footer is its first caller.
            audioManager = InstanceService.instance.AudioManager.GetComponent<AudioManager>();
            // One handler serves push, reload and load; OnDestroy removes it from the same three
            // events with the same method group.
            SceneSystemController.instance.Events.SubscribeOnPush(PushReloadHandler);
            SceneSystemController.instance.Events.SubscribeOnReload(PushReloadHandler);
            SceneSystemController.instance.Events.SubscribeOnLoad(PushReloadHandler);
        }

        void OnDestroy() {
            SceneSystemController.instance.Events.UnsubscribeOnPush(PushReloadHandler);
            SceneSystemController.instance.Events.UnsubscribeOnReload(PushReloadHandler);
            SceneSystemController.instance.Events.UnsubscribeOnLoad(PushReloadHandler);
        }

        /// <summary>
        /// Only vector.x is used, for both horizontal offsets, so the rect shifts sideways without
        /// changing width, while the vertical offsets keep the top edge 70 units above the bottom;
        /// Translate(new Vector3(-30, 0, 0)) gives offsetMin (-30, 0) and offsetMax (-30, 70).
        /// </summary>
        public void Translate (Vector3 vector) {
            RectTransform rectTransform = pivotPoint.transform as RectTransform;
            rectTransform.offsetMax = new Vector2(vector.x, 70.0f);
            rectTransform.offsetMin = new Vector2(vector.x, 0.0f);
        }

        public void Hide () {
            RectTransform rectTransform = pivotPoint.transform as RectTransform;
            // Shifted 70 units down before deactivation; Show restores y to 0 and reactivates it.
            rectTransform.anchoredPosition = new Vector3 (0f, -70f, 0f);
            pivotPoint.SetActive (false);
        }

        public void Show () {
            RectTransform rectTransform = pivotPoint.transform as RectTransform;
            rectTransform.anchoredPosition = new Vector3(0f, 0f, 0f);
            pivotPoint.SetActive (true);
        }

        void SetScene (string newScene) {
            string currentScene = newScene;
            // Any sideways shift from an earlier Translate is cleared on every scene change.
            Translate(Vector3.zero);
            switch (currentScene) {
            // The five main scenes show the footer, clear the shared ArenaSceneState and disable
            // only their own button.
            case "HomeScene":
                pivotPoint.SetActive(true);
                Singleton<ArenaSceneState>.instance.Clear();
                Disable(home);
                Enable(robots);
                Enable(guild);
                Enable(store);
                Enable(play);
                break;
            case "CollectionScene":
                pivotPoint.SetActive(true);
                Singleton<ArenaSceneState>.instance.Clear();
                Enable(home);
                Disable(robots);
                Enable(guild);
                Enable(store);
                Enable(play);
                break;
            case "GuildScene":
                pivotPoint.SetActive(true);
                Singleton<ArenaSceneState>.instance.Clear();
                Enable(home);
                Enable(robots);
                Disable(guild);
                Enable(store);
                Enable(play);
                break;
            case "MarketScene":
                pivotPoint.SetActive(true);
                Singleton<ArenaSceneState>.instance.Clear();
                Enable(home);
                Enable(robots);
                Enable(guild);
                Disable(store);
                Enable(play);
                break;
            case "PlayModeScene":
                pivotPoint.SetActive(true);
                Singleton<ArenaSceneState>.instance.Clear();
                Enable(home);
                Enable(robots);
                Enable(guild);
                Enable(store);
                Disable(play);
                break;
            // The mode scenes leave the footer's active state as it was, clear ArenaSceneState and
            // highlight play while keeping it clickable, so tapping it still pushes PlayModeScene.
            case "StoryModeScene":
                Singleton<ArenaSceneState>.instance.Clear();
                Enable(home);
                Enable(robots);
                Enable(guild);
                Enable(store);
                HalfEnable(play);
                break;
            case "ArenaModeScene":
                Singleton<ArenaSceneState>.instance.Clear();
                Enable(home);
                Enable(robots);
                Enable(guild);
                Enable(store);
                HalfEnable(play);
                break;
            case "SurvivalModeScene":
                Singleton<ArenaSceneState>.instance.Clear();
                Enable(home);
                Enable(robots);
                Enable(guild);
                Enable(store);
                HalfEnable(play);
                break;
            // Unlisted scenes hide the footer without clearing ArenaSceneState or moving the bar.
            default:
                pivotPoint.SetActive(false);
                break;
            }
        }

        private void PushReloadHandler(ISceneController controller) {
            // A null controller is ignored and the footer keeps its current state.
            if(controller != null) {
                SetScene(controller.SceneName);
            }
        }

        private void Disable(Button button)
        {
            button.interactable = false;
            ColorBlock cBlock = button.colors;
            // Opaque white disabled tint, so a colour-tint transition leaves the selectedColor set
            // on the Image unchanged while the button is not interactable.
            cBlock.disabledColor = new Color(1F,1F,1F,1F);
            button.colors = cBlock;
            button.gameObject.GetComponent<Image>().color = selectedColor;
        }

        private void Enable(Button button)
        {
            button.interactable = true;
            // The disabledColor set by Disable is not reset here; it only matters while
            // interactable is false.
            button.gameObject.GetComponent<Image>().color = unselectedColor;
        }

        private void HalfEnable(Button button)
        {
            button.interactable = true;
            button.gameObject.GetComponent<Image>().color = selectedColor;
        }

        public void OnHomePressed()
        {
            // Locking the button at once stops repeat taps from pushing the same scene again
            // before SetScene runs for it.
            home.interactable = false;
            audioManager.OnCommonButtonTap();
            SceneSystemController.instance.Push(new SceneRequestModel("HomeScene"));
        }

        public void OnRobotsPressed()
        {
            robots.interactable = false;
            audioManager.OnCommonButtonTap();
            SceneSystemController.instance.Push(new SceneRequestModel("CollectionScene"));
        }

        public void OnGuildPressed()
        {
            guild.interactable = false;
            audioManager.OnCommonButtonTap();
            SceneSystemController.instance.Push(new SceneRequestModel("GuildScene"));
        }

        public void OnStorePressed()
        {
            store.interactable = false;
            audioManager.OnCommonButtonTap();
            SceneSystemController.instance.Push(new SceneRequestModel("MarketScene"));
        }

        public void OnPlayPressed()
        {
            play.interactable = false;
            audioManager.OnCommonButtonTap();
            SceneSystemController.instance.Push(new SceneRequestModel("PlayModeScene"));
        }
    }
}
