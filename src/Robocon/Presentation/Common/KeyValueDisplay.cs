/*
 * Fills a Text once in Awake from a master-data key-value entry, inserted as {0} into a serialized
 * format. It leaves the text untouched when the Text, format, key or looked-up value is missing or
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    public class KeyValueDisplay : MonoBehaviour {
        [SerializeField] private Text _value;

        [SerializeField] private string _format;

        [SerializeField] private string _key;

        private void Awake() {
            if(_value == null)
                return;

            if(string.IsNullOrEmpty(_format) || string.IsNullOrEmpty(_key))
                return;

            var value = KeyValue.GetValue(_key);
            if(string.IsNullOrEmpty(value))
                return;

            _value.text  = string.Format(_format, value);
        }
    }
}
