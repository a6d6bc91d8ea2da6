/*
 * Keeps the stack of open popups as RequestPair entries and calls RaiseEvent after each change.
 * PopupSystemController creates it when the container scene loads and pushes each ready popup.
 * Pops can remove the top entry or a given controller from anywhere in the stack.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Messages;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.MVP.Popups
{
    public class PopupSystemModel : MonoEventModel<PopupSystemModel>
    {
        /// <summary>
        /// Created in Awake; only IsEmpty handles it still being null.
        /// </summary>
        LinkedStack<RequestPair> _popUps;

        public PopupSystemModel()
        {
        }

        private void Awake()
        {
            _popUps = new LinkedStack<RequestPair>();
        }

        public override bool IsEmpty
        {
            get
            {
                if (_popUps == null)
                {
                    return true;
                }
                return _popUps.Count <= 0;
            }
        }
        public int Count
        {
            get
            {
                return _popUps.Count;
            }
        }

        public List<RequestPair> GetAsList()
        {
            return _popUps.GetList();
        }

        /// <summary>
        /// Matches by request name across the whole stack and skips pairs that have no request.
        /// </summary>
        public bool ContainsPopup(string popupName)
        {
            return _popUps.GetList().Any(pair => pair.Request != null && pair.Request.PopupName == popupName);
        }

        /// <summary>
        /// Null when the stack is empty or the top pair has no request.
        /// </summary>
        public string CurrentPopup
        {
            get
            {
                if(_popUps.Count <= 0)
                {
                    return null;
                }
                var pair = _popUps.Peek();
                if(pair.Request == null)
                {
                    return null;
                }
                return pair.Request.PopupName;
            }
        }

        public RequestPair Peek()
        {
            if (_popUps.Count > 0)
            {
                return _popUps.Peek();
            }
            return null;
        }

        /// <summary>
        /// Does nothing, and raises no event, on an empty stack.
        /// </summary>
        public void Pop()
        {
            if (_popUps.Count <= 0)
            {
                return;
            }
            _popUps.Pop();
            RaiseEvent(this);
        }

        /// <summary>
        /// Nothing in this loop pops, so each Close must make the top pair leave the stack for the
        /// loop to end.
        /// </summary>
        public void Clear()
        {
            while (_popUps.Count > 0)
            {
                var pair = _popUps.Peek();
                pair.Response.Controller.Close();
            }
            RaiseEvent(this);
        }

        /// <summary>
        /// Removes the matching pair wherever it sits, not only on top; an unknown controller
        /// changes nothing and raises no event.
        /// </summary>
        public void Pop(Popups.Base.IPopupController controller)
        {
            var contains = _popUps.ContainsInside(item => item.Controller == controller);
            if (!contains)
            {
                return;
            }
            _popUps.Remove(item => item.Controller == controller);
            RaiseEvent(this);
        }

        public void Push(RequestPair requestPair)
        {
            _popUps.Push(requestPair);
            RaiseEvent(this);
        } 
    }
}
