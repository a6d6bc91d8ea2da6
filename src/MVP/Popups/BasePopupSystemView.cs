/*
 * On every model update, each popup whose controller is a Component is moved under the content
 * object and sent to the last sibling in list order. So the last listed popup ends up drawn on
 * top. The blocker is then placed right under that top popup.
 */
using UnityEngine;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.MVP.Popups
{
    /// <summary>
    /// The popup container's view: keeps every stacked popup under the content object in stack
    /// order, and shows the blocker just behind the top popup when its request asks for one.
    /// </summary>
    public class BasePopupSystemView : MonoBehaviour
    {
        [SerializeField]
        GameObject _content;
        [SerializeField]
        GameObject _blocker;

        PopupSystemModel _model;

        void Awake()
        {
            // Without an assigned content object, popups are parented to this view's own object.
            if (_content == null)
            {
                _content = this.gameObject;
            }
        }

        public void SetModel(PopupSystemModel model)
        {
            // Stops updates from the previous model, so only the current model rearranges this
            // view. model must not be null.
            if (_model != null)
            {
                _model.Unsubscribe(OnModelUpdate);
            }
            _model = model;
            _model.Subscribe(OnModelUpdate);
        }

        void OnModelUpdate(PopupSystemModel model)
        {
            RequestPair top = null;
            foreach (var pair in model.GetAsList())
            {
                // Controllers that are not Components are skipped and can never count as the top
                // popup.
                var popup = pair.Controller as Component;
                if (popup == null)
                {
                    continue;
                }
                popup.transform.SetParent(_content.transform, false);
                popup.transform.SetAsLastSibling();
                top = pair;
            }

            if (_blocker == null)
            {
                return;
            }
            // The blocker is shown only when the top popup's request asks for BlockerType.Blocker.
            // Otherwise it is turned off, including when there are no popups.
            bool block = top != null && top.Request.Blocker == BlockerType.Blocker;
            _blocker.SetActive(block);
            if (block)
            {
                _blocker.transform.SetParent(_content.transform, false);
                // The blocker is moved last and then the top popup is moved after it. This leaves
                // the blocker second to last, covering every popup except the top one.
                _blocker.transform.SetAsLastSibling();
                ((Component)top.Controller).transform.SetAsLastSibling();
            }
        }
    }
}
