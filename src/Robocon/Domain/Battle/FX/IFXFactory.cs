/*
 * Creates IFX instances either by name or by IFXAsset, through six mirrored overloads each. An
 * effect can be placed on a tracked target, at a position and rotation, or both, with or without a
 * model object. FXs lists the available names.
 */
using System.Collections.Generic;
using BridaFen.TimeModule;
using UnityEngine;
using UnityEngine.Audio;

namespace BridaFen.Robocon.Domain.Battle.FX
{
    public interface IFXFactory
    {

        IEnumerable<string> FXs { get; }

        #region Factory Methods
		// ==== BY NAME
		IFX Create(string name, ITrackable target);

        IFX Create(string name, Vector3 position, Quaternion rotation);

		IFX Create(string name, Vector3 position, Quaternion rotation, ITrackable target);

		IFX Create(string name, object model, ITrackable target);

        /// <summary>
        /// Because model is typed object, an ITrackable passed in the model slot still compiles and
        /// binds to a model overload.
        /// </summary>
        IFX Create(string name, object model, Vector3 position, Quaternion rotation);

        IFX Create(string name, object model, Vector3 position, Quaternion rotation, ITrackable target);



		// ==== BY ASSET
        IFX Create(IFXAsset entry, ITrackable target);

		IFX Create(IFXAsset entry, Vector3 position, Quaternion rotation);

        IFX Create(IFXAsset entry, Vector3 position, Quaternion rotation, ITrackable target);

		IFX Create(IFXAsset entry, object model, ITrackable target);

		IFX Create(IFXAsset entry, object model, Vector3 position, Quaternion rotation);

        IFX Create(IFXAsset entry, object model, Vector3 position, Quaternion rotation, ITrackable target);

		#endregion
	}
}
