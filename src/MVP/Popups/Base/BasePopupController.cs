using UnityEngine;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.MVP.Popups.Base
{
    /// <summary>
    /// Base for popup controllers: closing takes the popup off the stack, destroys it and calls the
    /// request's close action; the back button always closes it.
    /// </summary>
    public abstract class BasePopupController : MonoBehaviour, IPopupController
    {
        protected IPopupRequestModel _requestModel;

        public virtual void SetRequestModel(IPopupRequestModel model)
        {
            _requestModel = model;
        }

        public virtual void Initialize() { }

        public virtual void Close()
        {
            PopupSystemController.instance.Pop(this);
            Destroy(gameObject);
            if (_requestModel != null && _requestModel.OnClose != null)
            {
                _requestModel.OnClose();
            }
        }

        public virtual void HandleBackButton(out bool handled)
        {
            handled = true;
            Close();
        }

        public virtual bool ExpectData { get { return false; } }

        public virtual GameObject Root { get { return gameObject; } }

        /// <summary>
        /// The prefab's name, without the folders of its Resources path; empty before a request.
        /// </summary>
        public string PopupName
        {
            get
            {
                if (_requestModel == null || _requestModel.PopupName == null)
                {
                    return string.Empty;
                }
                return _requestModel.PopupName.Substring(_requestModel.PopupName.LastIndexOf('/') + 1);
            }
        }
    }

    /// <summary>
    /// A popup controller that takes typed data from a PopupRequestModel&lt;T&gt;.
    /// </summary>
    public abstract class BasePopupController<T> : BasePopupController
    {
        protected T _modelData;

        /// <summary>
        /// A request whose content type is not T leaves _modelData unchanged.
        /// </summary>
        public override void SetRequestModel(IPopupRequestModel model)
        {
            base.SetRequestModel(model);
            var request = model as PopupRequestModel<T>;
            if (request != null)
            {
                _modelData = request.RequestContent;
            }
        }

        public override bool ExpectData { get { return true; } }
    }
}
