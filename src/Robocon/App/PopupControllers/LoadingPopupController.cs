/*
 * A loading popup with no setup. Its Close first runs the asset bundle cleanup and only closes the
 * popup through that cleanup's callback.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.App.AssetBundles;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class LoadingPopupController : BasePopupController
	{
		public override void Initialize()
		{
		}

		public override void Close()
		{
			// Asset全般クリーナップ
			AssetBundleManager.instance.Cleanup(false, base.Close);
		}
	}
}
