/*
 * Empty MonoBehaviour with no fields or methods, so it contributes only a component type.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class ParticipantRepresentation : MonoBehaviour
    {
    }
}
