/*
 * Marks the root object of a scene and stores the name by which loaders find that scene.
 */
using UnityEngine;

namespace BridaFen.MVP.ResourceLoader.Scene
{
    public class SceneRootTag : MonoBehaviour
    {
        [SerializeField]
        private string _sceneName;

        public string SceneName { get { return _sceneName; } }
    }
}
