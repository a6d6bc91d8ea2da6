using UnityEngine;
using BridaFen.MVP.Common;

namespace BridaFen.MVP.Scenes
{
    //Handling Layer and render mode change on loaded assets
    public class SceneSystemContentView : MonoBehaviour
    {
        [SerializeField]
        GameObject _content;
        [SerializeField]
        Camera _mainCamera;

        SceneEventController _events;

        /// <summary>
        /// Off by default; when on, loaded content is moved to the "UI" layer.
        /// </summary>
        public static bool ForceCanvasContentLayer;
        /// <summary>
        /// On by default; overlay canvases in loaded content are switched to camera space.
        /// </summary>
        public static bool ChangeCanvasCameraOnLoad = true;

        /// <summary>
        /// With no content set, this object is the parent. Without a SceneEventController in the
        /// scene, nothing subscribes.
        /// </summary>
        void Awake()
        {
            if(_content == null)
            {
                _content = this.gameObject;
            }
            _events = FindObjectOfType<SceneEventController>();
            SubscribeToEvents();
        }

        //On Object load, reparent it under the content,
        //then set its layer and change render mode on its Canvases.
        void SubscribeToEvents()
        {
            if(_events == null)
            {
                return;
            }
			_events.SubscribeOnSceneLoaded(OnEventUpdate);
        }

		void OnEventUpdate(GameObject root)
		{
			//Set New Parent
			root.transform.SetParent(_content.transform);
			// The transform is reset after reparenting so the content sits at this parent's
			// origin.
			TransformUtility.SetZero(root.transform);
			//ChangeLayer if forced
			ChangeLayer(root);
			//Reset Camera on Canvases
			ChangeCamera(root);
		}

        //If forced, recursive change layer
        void ChangeLayer(GameObject obj)
        {
            if(ForceCanvasContentLayer == false)
            {
                return;
            }

            // NameToLayer returns -1 if no "UI" layer is defined.
            int layer = LayerMask.NameToLayer("UI");
            TransformUtility.SetLayerRecursively(obj.transform, layer);
        }

        void ChangeCamera(GameObject obj)
        {
            if(ChangeCanvasCameraOnLoad == false)
            {
                return;
            }

            var canvases = ComponentUtility.FindComponentsBottom<Canvas>(obj.gameObject); 
            foreach(Canvas canvas in canvases)
            {
                SetCamera(canvas);
            }
        }

        //Set camera on Canvas if none assigned
        void SetCamera(Canvas canvas)
        {
            // Only overlay canvases change mode. An existing worldCamera is kept, and the main
            // camera fills only an empty one.
            if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                canvas.renderMode = RenderMode.ScreenSpaceCamera;
                if (canvas.worldCamera == null)
                {
                    canvas.worldCamera = _mainCamera;
                }
            }
        }
    }
}
