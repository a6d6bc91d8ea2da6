using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.Common {
    /// <summary>
    /// A button that tells a tap from a hold: a press held for the hold time raises onHold (once,
    /// while still pressed) and then no click; a shorter press clicks as usual.
    /// </summary>
    public class HoldButton : Button {
        [SerializeField]
        private float _holdTime = 0.5f;

        [SerializeField]
        private UnityEvent _onHold = new UnityEvent();

        private bool _pressed;
        private bool _held;
        private float _pressedTime;

        public UnityEvent onHold {
            get { return _onHold; }
            set { _onHold = value; }
        }

        public override void OnPointerDown(PointerEventData eventData) {
            base.OnPointerDown(eventData);
            if (!IsActive() || !IsInteractable()) {
                return;
            }
            _pressed = true;
            _held = false;
            _pressedTime = 0f;
        }

        public override void OnPointerUp(PointerEventData eventData) {
            base.OnPointerUp(eventData);
            _pressed = false;
        }

        public override void OnPointerExit(PointerEventData eventData) {
            base.OnPointerExit(eventData);
            _pressed = false;
        }

        /// <summary>
        /// The click that ends a hold is swallowed.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData) {
            if (_held) {
                _held = false;
                return;
            }
            base.OnPointerClick(eventData);
        }

        private void Update() {
            if (!_pressed || _held) {
                return;
            }
            _pressedTime += Time.unscaledDeltaTime;
            if (_pressedTime >= _holdTime) {
                _held = true;
                _onHold.Invoke();
            }
        }
    }
}
