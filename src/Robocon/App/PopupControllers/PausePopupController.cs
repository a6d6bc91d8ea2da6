using BridaFen.MVP.Popups.Base;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Pauses time while shown and records whether the player chose to quit.
	/// </summary>
	public class PausePopupController : BasePopupController<PausePopupController.Model>
	{
		public override void Initialize()
		{
		}

		/// <summary>
		/// Push で呼ばれる
		/// </summary>
		public void OnEnable()
		{
			// Stops Time.timeScale-driven updates; nothing here restores it on close.
			Time.timeScale = 0f;
		}

		/// <summary>
		/// Play が押されたとき
		/// </summary>
		public void OnPlay()
		{
			_modelData.quit = false;
			Close();
		}

		/// <summary>
		/// Stop が押されたとき
		/// </summary>
		public void OnStop()
		{
			_modelData.quit = true;
			Close();
		}

		/// <summary>
		/// The caller reads quit after the popup closes.
		/// </summary>
		public class Model
		{
			public bool quit;
		}
	}
}
