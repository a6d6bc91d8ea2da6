/*
 * Opens the support page. It prefers the address stored in master data under support_URL, and
 * falls back to a fixed address when master data is not loaded or lacks that key.
 */
using System.Security.Cryptography.X509Certificates;
using BridaFen.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Scripts.Common
{
    public class HelpAndSupportController: MonoBehaviour
    {
        /// <summary>
        /// Show HelpAndSupport
        /// </summary>
        public void GoToHelpAndSupport()
        {
            // OpenKeyValue returns true only after it has opened a URL, so the fallback never
            // opens a second page.
            if (this.OpenKeyValue())
            {
                return;
            }

            Application.OpenURL("https://support.example/hc/en-us");
        }

        private bool OpenKeyValue()
        {
            // masterdata
            var masterdata = SuperNovaModelManager.Instance.Get<MasterData>();
            if (masterdata == null)
            {
                return false;
            }

            if (!masterdata.KeyValue.ContainsKey("support_URL"))
            {
                return false;
            }

            KeyValue keyvalue = masterdata.KeyValue["support_URL"];
            Application.OpenURL(keyvalue.Value);
            return true;
        }
    }
}
