/*
 * Runs the first screen after startup. Both panels start hidden. The startup flow calls OnLCD to
 * show server selection, which happens only in sandbox builds, and calls OnPreLogin to show the
 * login panel, which happens only when no user is active. Choosing a server writes the endpoint,
 * debug flag and battle seed into AppConfig and notifies StartupService. The login buttons hand
 * off to the login service.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.MVP.Scenes.Base;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace BridaFen.Robocon.App.SceneController
{
	public class LoginSceneController : BaseSceneController
	{
		[SerializeField]
		private GameObject loginStuff;
		[SerializeField]
		private GameObject serverSelectionStuff;
		private ILoginService loginService;
		[SerializeField]
		private Dropdown envSelector;
		[SerializeField]
		private InputField localInput;
		[SerializeField]
		private Toggle debugToggle;
        [SerializeField]
        private Toggle determinismToggle;
        [SerializeField]
        private InputField seedInput;

		private void Awake ()
		{
			loginService = Singleton<StartupService>.instance.LoginService;
			HideLoginUI ();
			HideServerSelectionUI ();
		}

		public void OnLCD ()
		{
			if (AppConfig.IsSandbox) {
				ShowServerSelectionUI ();
			}
		}

		public void OnPreLogin ()
		{
			if (!loginService.HasActiveUser) {
				ShowLoginUI ();
			}
		}

		private void ShowLoginUI ()
		{
			loginStuff.SetActive (true);
		}

		private void HideLoginUI ()
		{
			loginStuff.SetActive (false);
		}

		private void ShowServerSelectionUI ()
		{
			envSelector.ClearOptions ();
			// The options are rebuilt each time, and a null environment list gives an empty
			// dropdown.
			envSelector.AddOptions (Singleton<UrlConfigService>.instance.ConfiguredEnvironments () ?? new List<string> (0));
			localInput.text = "http://localhost:8090";
            // The seed box is prefilled with the build number, so by default the seed equals the
            // build number.
            seedInput.text = AppConfig.BuildNumber.ToString();
			serverSelectionStuff.SetActive (true);
		}

		private void HideServerSelectionUI ()
		{
			serverSelectionStuff.SetActive (false);
		}

		public void OnSkipLoginButtonClick ()
		{
			if (loginService != null) {
				HideLoginUI ();
				loginService.Login ();
			}
		}

		public void OnLoadGameButtonClick ()
		{
			if (loginService != null) {
				loginService.LoadAccount ();
			}
		}

		public void OnSelectEnvClick ()
		{
			UrlConfigService urlConfigService = Singleton<UrlConfigService>.instance;
			// The dropdown index is applied to a fresh call to ConfiguredEnvironments, so this
			// relies on that list keeping the order it had when the options were added.
			var env = urlConfigService.ConfiguredEnvironments () [envSelector.value];
			AppConfig.InitializeServerEnvironment (urlConfigService.ConfigForEnvironment (env).url);
			AppConfig.IsDebugStuffEnabled = debugToggle.isOn;
			Singleton<StartupService>.instance.ServerSelected ();
            SetupSeed();
			HideServerSelectionUI ();
		}

        public void SetupSeed()
        {
            string seedStr = seedInput.text;
            // int.Parse throws on empty or non-numeric text, and then neither the seed nor the
            // determinism flag is stored.
            int seed = int.Parse(seedStr);
            AppConfig.DeterministicSeed = seed;
            AppConfig.DeterministicBattle = determinismToggle.isOn;
        }

        public void OnSelectLocalClick ()
		{
			AppConfig.InitializeServerEnvironment (localInput.text);
			Singleton<StartupService>.instance.ServerSelected ();
			AppConfig.IsDebugStuffEnabled = debugToggle.isOn;
            SetupSeed();
			HideServerSelectionUI ();
		}

		public override void HandleBackButton (out bool handled)
		{
			// Reports the back button as handled without doing anything, so back presses have no
			// effect on this scene.
			handled = true;
		}
	}
}
