using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Something in the scene that effects and cameras can follow.
    /// </summary>
    public interface ITrackable
    {
        /// <summary>
        /// False once the object behind it is gone.
        /// </summary>
        bool IsValid { get; }

        Vector3 Origin { get; }

        Vector3 CenterOfMass { get; }

        Quaternion Rotation { get; }
    }
}
