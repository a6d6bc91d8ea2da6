/*
 * Base for scene controllers that take no typed request data. Its lifecycle hooks do nothing by
 * default. Close calls Pop on the SceneSystemController singleton, and the back button always
 * counts as handled by closing. SceneName comes from a SceneRootTag, searched for from Root when
 * none is assigned, and is empty when none is found.
 */
using UnityEngine;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Common.Singleton;
using BridaFen.MVP.ResourceLoader.Scene;
using BridaFen.MVP.Common;

namespace BridaFen.MVP.Scenes.Base
{
    public abstract class BaseSceneController : MonoBehaviour, ISceneController
    {
        [SerializeField]
        protected SceneRootTag _tag;

        /// <summary>
        /// Changed only through SetPersistent.
        /// </summary>
        public bool Persistent { get; private set; }


        private System.Action _onClose;

        /// <summary>
        /// This base version does not store the model in any case; subclasses override it to read
        /// request data.
        /// </summary>
        public virtual void SetRequestModel(ISceneRequestModel model)
        {
            if (model == null)
            {
                return;
            }

            if(model.ContainsData)
            {

            }
        }

        public virtual void Initialize() { }
        public virtual void Deinitialize() { }
        public virtual void Reload() { }

        public virtual void Close()
        {
            SingletonUnit<SceneSystemController>.instance.Pop();
        }
        /// <summary>
        /// Always reports the back button as handled, so callers never fall through to other
        /// handling.
        /// </summary>
        public virtual void HandleBackButton(out bool handled)
        {
            handled = true;
            Close();
        }

        public void SetPersistent(bool persistent)
        {
            Persistent = persistent;
        }

        public virtual bool IsReady { get { return true; } }
        public virtual DataExpectations ExpectData { get { return DataExpectations.None; } }

        public virtual GameObject Root { get { return this.gameObject; } }
        public virtual string SceneName
        {
            get
            {
                if (_tag == null)
                {
                    // The found tag is stored in _tag, so the search repeats only while none has
                    // been found.
                    _tag = ComponentUtility.FindComponentBottomUp<SceneRootTag>(Root, true);
                }
                if (_tag == null)
                {
                    return string.Empty;
                }

                return _tag.SceneName;
            }
        }
    }
}
