/*
 * Exposes text and color over either a legacy UI Text or a TextMeshProUGUI. Awake fills any
 * missing reference from this object first and then from its children. When both references are
 * present, only the legacy Text is read and written, and the TextMeshPro component is left
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class AnimationTextVFX : AnimationVFX
    {
        [SerializeField] public Text       _text;
        [SerializeField] public TMPro.TextMeshProUGUI TMP_text;
        
        /// <summary>
        /// With neither reference set, the getter returns an empty string and the setter does
        /// nothing, without logging.
        /// </summary>
        public string text
        {
            get
            {
                string txtToReturn = string.Empty;
                if(_text != null) { txtToReturn = _text.text; }
                else if(_text == null && TMP_text != null) { txtToReturn = TMP_text.text; }

                return txtToReturn;
            }
            set
            {
                if(_text != null) { _text.text = value; }
                else if(_text == null && TMP_text != null) 
                {
                    TMP_text.text = value;
                }
            }

        }
        
        /// <summary>
        /// With neither reference set, the getter logs an error and returns opaque white, and the
        /// setter logs an error and drops the value.
        /// </summary>
        public Color color
        {
            get
            {
                Color colorToReturn;
                if(_text != null) { colorToReturn = _text.color; }
                else if(_text == null && TMP_text != null) { colorToReturn =  TMP_text.color;  }
                else
                {
                    Debug.LogError($"Attempting to set text color for: {gameObject.name} , but no Text/TextMeshPro reference is set! Defaulting to white.");
                    colorToReturn = new Color(1, 1, 1, 1);
                }

                return colorToReturn;
            }
            set
            {
                if(_text != null) { _text.color = value; }
                else if(_text == null && TMP_text != null)
                {
                    TMP_text.color = value;
                }
                else
                {
                    Debug.LogError($"Attempting to set text copy for: {gameObject.name} , but no Text/TextMeshPro reference is set!");
                }
            }
        }
        /// <summary>
        /// The base Awake runs before the lookups. The two references are resolved independently,
        /// so both can end up set, and in that case Text takes precedence in the accessors.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            if (_text == null)
            {
                // The search runs only when nothing was assigned in the inspector, and it checks
                // this object before its children.
                _text = gameObject.GetComponent<Text>();
                if (_text == null) { _text = gameObject.GetComponentInChildren<Text>(); }
            }
        
            if (TMP_text == null)
            {
                TMP_text = gameObject.GetComponent<TMPro.TextMeshProUGUI>();
                if (TMP_text == null) { TMP_text = gameObject.GetComponentInChildren<TMPro.TextMeshProUGUI>(); }
            }
        }
    }
}
