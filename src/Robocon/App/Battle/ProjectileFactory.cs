/*
 * Spawns projectiles from a single prefab pool keyed by prefab name. Each instance is placed, its
 * IProjectile component is found, and it is wired to the FX factory, preset and callbacks. The
 * pool is filled through Add and warmed by Setup, and each projectile goes back to the pool
 * through the destroy callback it is given.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    public class ProjectileFactory : MonoBehaviour, IProjectileFactory
    {
        #region public methods

        public void Add(string name, GameObject prefab, int capacity = 1)
        {
            this._projectilePool.Add(name, prefab, capacity);
        }

        public void Setup()
        {
            this._projectilePool.Warmup();
        }

        public IProjectile Create(ProjectileType type, string prefab, IBattleParticipant owner, Vector3 position, Quaternion rotation, IBattleParticipant target, BridaFen.Robocon.Domain.Battle.FX.IFXPreset fxPreset, Action<HitInfo> hitAction, Action destroyAction)
        {
            // An invalid type, an empty name or an unregistered name yields null.
            if (type == ProjectileType.Invalid) { return null; }

            if (string.IsNullOrEmpty(prefab)) { return null; }

            var instance = this._projectilePool.Create(prefab);
            if (instance == null)
            {
                return null;
            }

            // The pose is applied to the root transform before Setup runs, and the start position
            // is also passed to Setup.
            instance.transform.position = position;
            instance.transform.rotation = rotation;

            var projectile = instance.GetComponent(typeof(IProjectile)) as IProjectile ?? instance.GetComponentInChildren(typeof(IProjectile)) as IProjectile;
            if (projectile == null)
            {
                this._projectilePool.Return(prefab, instance);
                return null;
            }

            instance.transform.SetAsLastSibling();

            // When the projectile ends, the caller's destroyAction runs first, then the instance
            // goes back to the pool under the same name.
            projectile.Setup(this._fxFactory, fxPreset, owner, target, position, hitAction, () =>
            {
                if (destroyAction != null)
                {
                    destroyAction();
                }

                this._projectilePool.Return(prefab, instance);
            });

            return projectile;
        }

        #endregion public methods

        #region private fields

        [SerializeField]
        FXFactory _fxFactory;

        [SerializeField]
        PrefabPool _projectilePool;

        #endregion private fields
    }
}
