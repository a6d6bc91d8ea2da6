/*
 * There are two request types. The plain one stores name, close action and blocker and reports no
 * data. The generic one adds typed content and overrides Data to return it, so the base class's
 * ContainsData follows that override. Every constructor chains to the four-argument one, with the
 * close action defaulting to null and the blocker to BlockerType.None.
 */
using System;

namespace BridaFen.MVP.Popups.Messages
{
    /// <summary>
    /// A request that carries typed content; it counts as having data only when the content is not
    /// null.
    /// </summary>
    public class PopupRequestModel<T> : PopupRequestModel
    {
        public PopupRequestModel(string name, T content) : this(name, content, null, BlockerType.None) { }
        public PopupRequestModel(string name, T content, Action onClose) : this(name, content, onClose, BlockerType.None) { }
        public PopupRequestModel(string name, T content, BlockerType blocker) : this(name, content, null, blocker) { }
        public PopupRequestModel(string name, T content, Action onClose, BlockerType blocker) : base(name, onClose, blocker)
        {
            _requestContent = content;
        }

        /// <summary>
        /// Kept as T so RequestContent needs no cast, while Data returns it as object.
        /// </summary>
        private T _requestContent;

        public T RequestContent { get { return _requestContent; } }
        public override object Data { get { return _requestContent; } }
    }

    /// <summary>
    /// Names the popup prefab (a Resources path); the close action runs when the popup closes.
    /// </summary>
    public class PopupRequestModel : IPopupRequestModel
    {
        public PopupRequestModel(string name) : this(name, null, BlockerType.None) { }
        public PopupRequestModel(string name, BlockerType blocker) : this(name, null, blocker) { }
        public PopupRequestModel(string name, Action onClose) : this(name, onClose, BlockerType.None) { }
        public PopupRequestModel(string name, Action onClose, BlockerType blocker)
        {
            _popupName = name;
            _onClose = onClose;
            _blocker = blocker;
        }

        protected string _popupName;
        protected Action _onClose;
        protected BlockerType _blocker;

        public string PopupName { get { return _popupName; } }
        /// <summary>
        /// Tests the virtual Data, so a value-type content always counts as data. For example,
        /// PopupRequestModel&lt;int&gt;(name, 0) gives a boxed 0 and true, and a null string
        /// content gives false.
        /// </summary>
        public bool ContainsData { get { return Data != null; } }
        /// <summary>
        /// The plain request never has data; only a subclass override can supply it.
        /// </summary>
        public virtual object Data { get { return null; } }
        public BlockerType Blocker { get { return _blocker; } }
        public Action OnClose { get { return _onClose; } }
    }
}
