using UnityEngine;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes.Base
{
    /// <summary>
    /// A base controller for Scene.
    /// It has a generic attribute.
    /// If you do not want use generic-attribute controller, use BaseSceneController instead.
    /// </summary>
    public abstract class BaseSceneController<T> : BaseSceneController
    {
        protected T _modelData;

        /// <summary>
        /// A null model, or one whose content type is not T, leaves _modelData unchanged.
        /// </summary>
        public override void SetRequestModel(ISceneRequestModel model)
        {
            if (model == null)
            {
                return;
            }

            if (model is SceneRequestModel<T>)
            {
                SceneRequestModel<T> request = (model as SceneRequestModel<T>);
                _modelData = request.RequestContent;
            }
        }

        /// <summary>
        /// Typed controllers always declare that request data is mandatory.
        /// </summary>
        public override DataExpectations ExpectData { get { return DataExpectations.Mandatory; } }
    }
}
