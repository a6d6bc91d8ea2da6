/*
 * Reads the app store URL from the master data key-value table on Awake, and opens it when
 * GoToStore is called. A missing master data, table or key leaves the URL unset. An empty URL
 * makes GoToStore do nothing, and CurrentURL lets other code replace the URL.
 */
using BridaFen.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation
{
	public class ForceUpdateLinkController : MonoBehaviour
	{
		private const string APPSTORE_KEY = "android_appstore_url";

		private string _currentUrl;

		public string CurrentURL
		{
			get
			{
				return this._currentUrl;
			}
			set
			{
				this._currentUrl = value;
			}
		}

		private void Awake()
		{
			SuperNovaModelManager instance = SuperNovaModelManager.Instance;
			MasterData masterData = instance.Get<MasterData>();
			if (masterData == null)
			{
				return;
			}
			if (masterData.KeyValue == null)
			{
				return;
			}
			if (!masterData.KeyValue.ContainsKey("android_appstore_url"))
			{
				return;
			}
			this._currentUrl = masterData.KeyValue["android_appstore_url"].Value;
		}

		public void GoToStore()
		{
			if (string.IsNullOrEmpty(this._currentUrl))
			{
				return;
			}
			Application.OpenURL(this._currentUrl);
		}
	}
}
