/*
 * Stores the selected section index of a collection scene as its model data. Each Initialize turns
 * the child canvases on, re-selects that index in the section chooser and pushes the frontend
 * audio state, and Deinitialize hides the canvases again.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Presentation.Scripts.Common;
using UnityEngine;

namespace BridaFen.Robocon.App.SceneController
{
    public class CollectionSceneController : SceneWithHudController<int>
    {
        [SerializeField]
        private SectionGroupController _listChooser;
        private Canvas[] _canvases;

        protected override void Awake()
        {
            SetPersistent(true);
            base.Awake();

            // The canvases are gathered once, after the controller is made persistent, so later
            // Initialize and Deinitialize calls reuse the same array.
            _canvases = gameObject.GetComponentsInChildren<Canvas>();
        }

        public override void Initialize()
        {
            base.Initialize();
            GameObjectUtility.SetActive(_canvases, true);

            _listChooser.Select(_modelData);
            audioManager.PushState(AudioStateType.Frontend, false);
        }

        /// <summary>
        /// The chooser's section event stores the index here, and the next Initialize selects it
        /// again, so the choice survives leaving and re-entering the scene.
        /// </summary>
        public void OnSectionEvent(int sectionIndex)
        {
            _modelData = sectionIndex;
        }

        public override void Deinitialize(){
            GameObjectUtility.SetActive(_canvases, false);
        }
    }
}
