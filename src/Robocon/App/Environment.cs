/*
 * Applies baked light probes through a RenderSettingsComponent when a battle is set up and resets
 * them on teardown. Awake finds the component on this object first, then in its children. Both
 * calls return quietly if no component was found.
 */
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.App
{
	[RequireComponent(typeof(RenderSettingsComponent))]
	public class Environment : MonoBehaviour
	{
		private RenderSettingsComponent _renderSettings;

		void Awake()
		{
			if (_renderSettings == null)
			{
				_renderSettings = GetComponent<RenderSettingsComponent>();
				if (_renderSettings == null) { _renderSettings = GetComponentInChildren<RenderSettingsComponent>(); }
			}
		}

		public void Setup(Domain.Battle.Battle battle)
		{
			if (_renderSettings == null)
			{
				return;
			}
			// Any exception from applying the probes is swallowed, so Setup never throws into the
			// caller.
			try
			{
				_renderSettings.ApplyBakedLightProbes();
			}
			catch (System.Exception)
			{
			}
		}

		public void Teardown()
		{
			if (_renderSettings == null)
			{
				return;
			}

			// Failures while resetting are likewise ignored, so Teardown always completes.
			try
			{
				_renderSettings.ResetBakedLightProbes();
			}
			catch (System.Exception)
			{
			}
		}
	}
}
