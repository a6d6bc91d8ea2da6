/*
 * When Awake runs, fills a Text with the rating_message value from master data. It falls back to
 * the serialized defaultText when master data is not loaded or lacks that key.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.RatingPrompt
{
    public class RatingPromptTextController : MonoBehaviour
    {
        private const string RATE_MESSAGE = "rating_message";
        
        [SerializeField]
        private Text _text;

        [SerializeField]
        private string defaultText;
        
        private void Awake()
        {
            if (PopulateFromMasterData())
            {
                return;
            }
            _text.text = defaultText;
        }

        /// <summary>
        /// Returns true only after writing the master-data value. Any false return leaves the text
        /// for Awake to set to the default. The checks run in this order: master data, then key,
        /// then the Text reference.
        /// </summary>
        private bool PopulateFromMasterData()
        {
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            if (masterData == null)
            {
                return false;
            }

            if (!masterData.KeyValue.ContainsKey(RATE_MESSAGE))
            {
                return false;
            }

            if (_text == null)
            {
                return false;
            }
            
            var str = masterData.KeyValue[RATE_MESSAGE].Value;
            _text.text = str;
            return true;
        }
    }
}
