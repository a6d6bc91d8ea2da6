/*
 * Participant component that plays one-shot effects by name, optionally through an IFXPreset, with
 * delay, timeout, payload and callback variants, and returns an IFX.
 */
using System;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.TimeModule;

namespace BridaFen.Robocon.Domain.Battle.FX
{
    public interface IFXComponent : IBattleParticipantComponent
    {

        IFX PlayOneShot(string fxName, object payload = null, Action callback = null);

        /// <summary>
        /// A numeric second argument binds to this overload as delay, not to payload, so a number
        /// meant as payload must be passed by name.
        /// </summary>
        IFX PlayOneShot(string fxName, float delay, object payload = null, Action callback = null);

        IFX PlayOneShot(string fxName, float delay, float timeout, object payload = null, Action callback = null);

		IFX PlayOneShot(IFXPreset fxPreset, string fxName, object payload = null, Action callback = null);

        IFX PlayOneShot(IFXPreset fxPreset, string fxName, float delay, object payload = null, Action callback = null);

		IFX PlayOneShot(IFXPreset fxPreset, string fxName, float delay, float timeout, object payload = null, Action callback = null);
	}
}
