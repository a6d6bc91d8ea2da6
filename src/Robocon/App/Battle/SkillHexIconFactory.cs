/*
 * Hands out plain GameObjects from one named prefab pool, placed at a given pose. No component
 * lookup or callback is wired, so callers must pass each instance back through Return with the
 * name it was created under.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    public class SkillHexIconFactory : MonoBehaviour, ISkillHexIconFactory
    {
        #region public methods

        public void Add(string name, GameObject prefab, int capacity = 1)
        {
            this._skillHexIconPool.Add(name, prefab, capacity);
        }

        public void Setup()
        {
            this._skillHexIconPool.Warmup();
        }

        public GameObject Create(string name, Vector3 position, Quaternion rotation)
        {
            // Empty or unregistered names yield null.
            if (string.IsNullOrEmpty(name)) { return null; }

            var instance = this._skillHexIconPool.Create(name);
            if (instance == null)
            {
                return null;
            }

            instance.transform.position = position;
            instance.transform.rotation = rotation;

            return instance;
        }

        public void Return(string name, GameObject instance)
        {
            // Throws KeyNotFoundException for an unregistered name; the pool's success flag is
            // discarded.
            this._skillHexIconPool.Return(name, instance);
        }

        #endregion public methods

        #region private fields

        [SerializeField]
        PrefabPool _skillHexIconPool;

        #endregion private fields
    }
}
