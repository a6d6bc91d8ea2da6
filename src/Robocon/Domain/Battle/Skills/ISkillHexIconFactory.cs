/*
 * Creates hexagon icon GameObjects by name and takes them back; Return takes the name again
 * alongside the instance.
 */
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public interface ISkillHexIconFactory
    {

        GameObject Create(string name, Vector3 position, Quaternion rotation);

        void Return(string name, GameObject instance);
    }
}
